// The shared browser work of the site: AJAX forms with their message, list pages fed by their getpage POST, AJAX links.
(function () {
    var countKeys = ['ret_AllCount', 'totalCount', 'total', 'count', 'allCount', 'rowscount', 'all_count', 'recordCount', 'TotalCount', 'totalcount'];

    // The admin layout's anti-forgery token goes with every post; the delete actions require it.
    function post(url, data) {
        var token = document.querySelector('input[name=__RequestVerificationToken]');
        var headers = { 'X-Requested-With': 'XMLHttpRequest' };
        if (token) headers.RequestVerificationToken = token.value;
        return fetch(url, { method: 'POST', body: data, headers: headers, credentials: 'same-origin' })
            .then(function (r) { return r.text(); })
            .then(function (t) { try { return JSON.parse(t); } catch (e) { return { msg: t }; } });
    }

    function isSuccess(r) {
        var code = r.statusCode !== undefined ? r.statusCode : r.status !== undefined ? r.status : r.code !== undefined ? r.code : r.state !== undefined ? r.state : r.ret !== undefined ? r.ret : r.sa_code !== undefined ? r.sa_code : r.result;
        return code === 100000 || code === '100000' || code === 'success' || code === 200 || (code === undefined && !r.error);
    }

    function message(r) {
        var c = r.msg || r.message || r.errormsg || r.content || r.Msg || '';
        if (Array.isArray(c)) return c.map(function (x) { return x.msg || x; }).join('\n');
        if (typeof c === 'object') return JSON.stringify(c);
        return c;
    }

    // The rows of a list reply, under whichever key the action writes them.
    function rowsOf(r) {
        for (var k in r) if (Array.isArray(r[k])) return r[k];
        for (var j in r) if (r[j] && typeof r[j] === 'object') { var inner = rowsOf(r[j]); if (inner) return inner; }
        return null;
    }

    function countOf(r, rows) {
        for (var i = 0; i < countKeys.length; i++) if (r[countKeys[i]] !== undefined) return +r[countKeys[i]];
        return rows.length;
    }

    function fill(template, row) {
        return template.replace(/\{(\w+)\}/g, function (m, k) { return row[k] === undefined || row[k] === null ? '' : encodeURIComponent(row[k]); });
    }

    function text(v) {
        if (v === null || v === undefined) return '';
        var s = String(v);
        if (/^\d{4}-\d\d-\d\dT\d\d:\d\d/.test(s)) s = s.replace('T', ' ').substring(0, 19);
        var d = document.createElement('div'); d.textContent = s; return d.innerHTML;
    }

    // <div class="datalist" data-url data-columns="id:编号,name:名称" data-links='[["编辑","xEdit?id={id}"],["删除","xDel?id={id}",1]]' data-params="pageAction=getpage">
    function loadList(box, pageIndex) {
        var data = new FormData(box.querySelector('form.list-filter') || undefined);
        var params = new URLSearchParams(box.dataset.params || 'pageAction=getpage');
        params.forEach(function (v, k) { if (!data.has(k)) data.append(k, v); });
        data.set('pageIndex', pageIndex);
        if (!data.has('pageSize')) data.set('pageSize', box.dataset.pagesize || '15');
        post(box.dataset.url || location.pathname, data).then(function (r) {
            var rows = rowsOf(r) || [];
            var cols = box.dataset.columns ? box.dataset.columns.split(',').map(function (c) { var p = c.split(':'); return [p[0], p[1] || p[0]]; })
                : Object.keys(rows[0] || {}).map(function (k) { return [k, k]; });
            var links = JSON.parse(box.dataset.links || '[]');
            var html = '<table class="grid"><tr>' + cols.map(function (c) { return '<th>' + c[1] + '</th>'; }).join('') + (links.length ? '<th>操作</th>' : '') + '</tr>';
            rows.forEach(function (row) {
                html += '<tr>' + cols.map(function (c) { return '<td>' + text(row[c[0]]) + '</td>'; }).join('');
                if (links.length) html += '<td>' + links.map(function (l) { return '<a href="' + fill(l[1], row) + '"' + (l[2] ? ' class="ajax-link"' : '') + '>' + l[0] + '</a>'; }).join(' ') + '</td>';
                html += '</tr>';
            });
            var total = countOf(r, rows), size = +data.get('pageSize'), pages = Math.max(1, Math.ceil(total / size));
            html += '</table><div class="pager">共 ' + total + ' 条，第 ' + pageIndex + '/' + pages + ' 页 ';
            if (pageIndex > 1) html += '<a href="#" data-page="' + (pageIndex - 1) + '">上一页</a> ';
            if (pageIndex < pages) html += '<a href="#" data-page="' + (pageIndex + 1) + '">下一页</a>';
            html += '</div>';
            if (!rowsOf(r) && message(r)) html = '<p class="msg">' + text(message(r)) + '</p>';
            box.querySelector('.list-body').innerHTML = html;
            box.querySelectorAll('[data-page]').forEach(function (a) { a.onclick = function (e) { e.preventDefault(); loadList(box, +a.dataset.page); }; });
        });
    }

    document.addEventListener('submit', function (e) {
        var form = e.target;
        if (form.classList.contains('list-filter')) { e.preventDefault(); loadList(form.closest('.datalist'), 1); return; }
        if (!form.classList.contains('ajax-form')) return;
        e.preventDefault();
        post(form.action || location.href, new FormData(form)).then(function (r) {
            var ok = isSuccess(r), box = form.querySelector('.form-msg');
            if (box) box.textContent = message(r); else if (message(r)) alert(message(r));
            if (ok && form.dataset.success) location.href = form.dataset.success === 'returnUrl' ? (form.querySelector('[name=returnUrl]') || {}).value || '/' : form.dataset.success;
        });
    });

    document.addEventListener('click', function (e) {
        var a = e.target.closest('a.ajax-link');
        if (!a || !confirm('确定要' + a.textContent + '吗？')) { if (a) e.preventDefault(); return; }
        e.preventDefault();
        post(a.href, new FormData()).then(function (r) {
            alert(message(r));
            var box = a.closest('.datalist');
            if (box) loadList(box, 1); else location.reload();
        });
    });

    document.addEventListener('DOMContentLoaded', function () {
        document.querySelectorAll('.datalist').forEach(function (box) { loadList(box, 1); });
    });

    window.Ralvovo = { post: post, loadList: loadList, message: message, isSuccess: isSuccess };
})();
