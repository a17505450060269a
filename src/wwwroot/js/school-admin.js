// Foreign-key pickers of the school admin forms, and the file upload that the admin forms share:
// <select class="fk-picker" name="schoolid" data-action="getschoolidpage" data-value="…"> is filled from the form's own
// POST with that pageAction (first 50 rows); the keyword box beside it narrows the list.
// <input type="file" class="upload-file" data-for="cover"> sends the chosen file to the Api upload endpoint
// (/api/tool/layuiupload) and writes the path it answers into the form field named by data-for.
(function () {
    function rowsOf(r) {
        for (var k in r) if (Array.isArray(r[k])) return r[k];
        return [];
    }

    function load(sel) {
        var data = new FormData(), kw = sel.parentNode.querySelector('.fk-keyword');
        data.append('pageAction', sel.dataset.action);
        data.append('pageIndex', '1');
        data.append('pageSize', '50');
        data.append('keyword', kw ? kw.value : '');
        Ralvovo.post(location.pathname, data).then(function (r) {
            var current = sel.value || sel.dataset.value || '0', opts = [['0', '（无）']];
            rowsOf(r).forEach(function (row) {
                var id = String(row.id !== undefined ? row.id : row.uid);
                opts.push([id, (row.name || row.nickname || row.realname || row.username || row.sn || '') + ' [' + id + ']']);
            });
            if (!opts.some(function (o) { return o[0] === current; })) opts.push([current, current]);
            sel.innerHTML = '';
            opts.forEach(function (o) { var op = document.createElement('option'); op.value = o[0]; op.textContent = o[1]; sel.appendChild(op); });
            sel.value = current;
        });
    }

    function upload(input) {
        var data = new FormData(), target = input.form.querySelector('[name="' + input.dataset.for + '"]');
        if (!input.files.length) return;
        data.append('file', input.files[0]);
        Ralvovo.post('/api/tool/layuiupload', data).then(function (r) {
            if (r.data && r.data.length) target.value = r.data[0];
            else alert(Ralvovo.message(r) || '上传失败');
        });
    }

    document.addEventListener('DOMContentLoaded', function () {
        document.querySelectorAll('input.upload-file').forEach(function (input) {
            input.addEventListener('change', function () { upload(input); });
        });
        document.querySelectorAll('select.fk-picker').forEach(function (sel) {
            load(sel);
            var kw = sel.parentNode.querySelector('.fk-keyword');
            if (!kw) return;
            kw.addEventListener('change', function () { load(sel); });
            kw.addEventListener('keydown', function (e) { if (e.key === 'Enter') { e.preventDefault(); load(sel); } });
        });
    });
})();
