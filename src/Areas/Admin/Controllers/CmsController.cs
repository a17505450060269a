/*
 * Handles the admin area's CMS pages for three record kinds: content items, the custom fields
 * attached to a column, and field groups. Columns and entries share the Cms_ContentInfo model and
 * are linked through fatherid. Each kind has a detail view, a GET form and a POST handler for add
 * and for edit, a delete action, and a list action. The list action renders a page on GET and
 * answers paged JSON queries on POST. The content actions tie the kinds together: an item's fields
 * come from the nearest effective column above its fatherid, and the value posted under each
 * field's name is stored as a field-value row keyed by content id and field id. Form input is read
 * through WebHelper rather than model binding, and results go back as ModelMsg or ArrayMsg JSON or
 * through PromptView.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Ralvovo.Services.Cms;
using Ralvovo.Model.Cms;
using Ralvovo.Web.Framework;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace Ralvovo.Web.Areas.Admin.Controllers
{
    /// <summary>
    /// CMS内容管理控制
    /// </summary>
    [Area("Admin")]
    public class CmsController : BaseAdminController
    {
        #region 内容管理
        /// <summary>
        /// Shows one content item with its custom fields and their stored values. An id below 1, or
        /// an id that loads nothing, ends at a prompt page instead of the view.
        /// </summary>
        public ActionResult cms_contentInfo(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Cms_ContentInfo model = Cms_Content.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }

            //获取所有自定义字段
            ViewBag.FieldList = Cms_Field.GetByContentidAndGroupid(Cms_Content.GetNearEffectiveColumnById(model.fatherid)?.id ?? model.fatherid);

            //获取已填写的字段值
            Hashtable fieldValues = new Hashtable();
            // Builds a name-to-value map from the item's stored field values so the view can fill
            // each field by its name. Hashtable.Add throws on a repeated key, so two rows with the
            // same name end the request with an exception.
            DataTable tb = Cms_Fieldvalue.GetTableByColumnidAndContentid(model.id);
            foreach (DataRow row in tb.Rows)
            {
                fieldValues.Add(row["name"], row["fieldvalue"]);
            }
            ViewBag.Fieldvalue = fieldValues;
            // Only the local variable is cleared here; ViewBag still holds the table.
            fieldValues = null;

            return View(model);
        }

        /// <summary>
        /// GET form for a new item under fatherid. When no effective column is found it stops at
        /// the 栏目不存在 prompt, whereas the POST lookup falls back to fatherid itself.
        /// </summary>
        public ActionResult cms_contentAdd(long fatherid)
        {
            ViewBag.Fatherid = fatherid;
            // Fields here are looked up by the id of the column found, as the POST action does.
            Cms_ContentInfo column = Cms_Content.GetNearEffectiveColumnById(fatherid);
            if (column == null)
            {
                return PromptView("栏目不存在");
            }
            //获取所有自定义字段
            ViewBag.FieldList = Cms_Field.GetByContentidAndGroupid(column.id);
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult cms_contentAdd(string action = "add")
        {
            // Passed to RandomHelper.GetId for each id made in this request. It is 0 for the item,
            // then rises by one before the first field value and after each one, so the values get
            // 1, 2, 3 and so on.
            int _indexid = 0;
            Cms_ContentInfo _Contentmodel = new Cms_ContentInfo();
            _Contentmodel.id = RandomHelper.GetId(_indexid);
            _Contentmodel.type = WebHelper.GetFormInt("type");
            _Contentmodel.fatherid = WebHelper.GetFormLong("fatherid");
            _Contentmodel.language = WebHelper.GetFormInt("language");
            _Contentmodel.chid = WebHelper.GetFormLong("chid");
            _Contentmodel.name = WebHelper.GetFormString("name");
            _Contentmodel.listimg = WebHelper.GetFormString("listimg");
            _Contentmodel.introduce = WebHelper.GetFormString("introduce");
            _Contentmodel.sort = WebHelper.GetFormInt("sort");
            _Contentmodel.islock = WebHelper.GetFormInt("islock");
            _Contentmodel.isdel = WebHelper.GetFormInt("isdel");
            // Both timestamps take the server's local time at insert; the counters and flags are
            // whatever the form posts.
            _Contentmodel.createtime = DateTime.Now;
            _Contentmodel.refreshtime = DateTime.Now;
            _Contentmodel.viewcount = WebHelper.GetFormInt("viewcount");
            _Contentmodel.likecount = WebHelper.GetFormInt("likecount");
            _Contentmodel.badcommentcount = WebHelper.GetFormInt("badcommentcount");
            _Contentmodel.commentcount = WebHelper.GetFormInt("commentcount");
            _Contentmodel.collectioncount = WebHelper.GetFormInt("collectioncount");
            _Contentmodel.seotitle = WebHelper.GetFormString("seotitle");
            _Contentmodel.seokeyword = WebHelper.GetFormString("seokeyword");
            _Contentmodel.seodes = WebHelper.GetFormString("seodes");
            _Contentmodel.issystem = WebHelper.GetFormInt("issystem");
            // Validation runs after the model is filled and before anything is stored. The name
            // must be non-empty, name and listimg may have at most 200 characters, and the three
            // SEO strings at most 400. For example, a 201-character name returns 字符超出 and nothing
            // is written.
            if (string.IsNullOrEmpty(_Contentmodel.name))
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "不能为空"));
            }
            else if (_Contentmodel.name.Length > 200 || _Contentmodel.listimg.Length > 200 || _Contentmodel.seotitle.Length > 400 || _Contentmodel.seokeyword.Length > 400 || _Contentmodel.seodes.Length > 400)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }
            _indexid++;
            // Finds the column whose field definitions apply to the new item; the field lookup
            // below falls back to the raw fatherid when none is found.
            Cms_ContentInfo column = Cms_Content.GetNearEffectiveColumnById(_Contentmodel.fatherid);

            // Values are only collected here; they are written after the item insert succeeds.
            List<Cms_FieldvalueInfo> _Fieldvaluelist = new List<Cms_FieldvalueInfo>();
            //获取所有自定义字段
            List<Cms_FieldInfo> _Fieldlist = Cms_Field.GetByContentidAndGroupid(column?.id ?? _Contentmodel.fatherid);

            // With no fields defined, the list stays empty and only the item row is inserted.
            if (_Fieldlist != null && _Fieldlist.Count > 0)
            {
                foreach (var item in _Fieldlist)
                {
                    Cms_FieldvalueInfo model = new Cms_FieldvalueInfo();
                    model.id = RandomHelper.GetId(_indexid);
                    // Each value's columnid is the nearest effective column found from the posted
                    // fatherid, the column whose fields these are.
                    model.columnid = column.id;
                    model.fieldgroupid = item.fieldgroupid;
                    model.contentid = _Contentmodel.id;
                    model.fieldid = item.id;
                    //文本框、文本域、附件、隐藏
                    model.fieldvalue = WebHelper.GetFormString(item.name);

                    _Fieldvaluelist.Add(model);
                    _indexid++;
                }
            }
            // A result above zero counts as success. Only then are the values written, in one
            // InsertByList call whose result is not checked, so the reply is 添加成功 once the item
            // row is in.
            if (Cms_Content.Insert(_Contentmodel) > 0)
            {
                if (_Fieldvaluelist != null && _Fieldvaluelist.Count > 0)
                {
                    Cms_Fieldvalue.InsertByList(_Fieldvaluelist);
                }
                _Fieldvaluelist = null;
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Success, "添加成功"));
            }
            else
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "添加失败"));
            }
        }

        /// <summary>
        /// Edit form, loading the same field list and name-to-value map as the detail view.
        /// </summary>
        public ActionResult cms_contentEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Cms_ContentInfo model = Cms_Content.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }

            //获取所有自定义字段
            ViewBag.FieldList = Cms_Field.GetByContentidAndGroupid(Cms_Content.GetNearEffectiveColumnById(model.fatherid)?.id ?? model.fatherid);

            //获取已填写的字段值
            Hashtable fieldValues = new Hashtable();
            // As in the detail view, a repeated field name makes Hashtable.Add throw.
            DataTable tb = Cms_Fieldvalue.GetTableByColumnidAndContentid(model.id);
            foreach (DataRow row in tb.Rows)
            {
                fieldValues.Add(row["name"], row["fieldvalue"]);
            }
            ViewBag.Fieldvalue = fieldValues;
            fieldValues = null;

            return View(model);
        }

        /// <summary>
        /// Updates an item and its field values, adding those of fields that have none yet. The
        /// type, fatherid, creation time and counters keep their stored values.
        /// </summary>
        [HttpPost]
        public ActionResult cms_contentEdit()
        {
            // The id is not range-checked here; an id that loads nothing ends at the 信息不存在 prompt.
            long id = WebHelper.GetFormLong("id");

            Cms_ContentInfo _Contentmodel = Cms_Content.GetById(id);
            if (_Contentmodel == null)
            {
                // Unlike the add action, this one answers through PromptView, except for the
                // length check, which returns JSON.
                return PromptView("信息不存在", (int)ReturnStatusCode.Fail);
            }
            _Contentmodel.language = WebHelper.GetFormInt("language");
            _Contentmodel.chid = WebHelper.GetFormLong("chid");
            _Contentmodel.name = WebHelper.GetFormString("name");
            _Contentmodel.listimg = WebHelper.GetFormString("listimg");
            _Contentmodel.introduce = WebHelper.GetFormString("introduce");
            _Contentmodel.sort = WebHelper.GetFormInt("sort");
            _Contentmodel.islock = WebHelper.GetFormInt("islock");
            // The form text, with "1970-01-01" passed as the default, is converted by
            // TypeHelper.ObjectToDateTime.
            _Contentmodel.refreshtime = TypeHelper.ObjectToDateTime(WebHelper.GetFormString("refreshtime", "1970-01-01"));
            _Contentmodel.seotitle = WebHelper.GetFormString("seotitle");
            _Contentmodel.seokeyword = WebHelper.GetFormString("seokeyword");
            _Contentmodel.seodes = WebHelper.GetFormString("seodes");

            // These are the same length limits as in add, but there is no empty-name check, so an
            // empty name is saved.
            if (_Contentmodel.name.Length > 200 || _Contentmodel.listimg.Length > 200 || _Contentmodel.seotitle.Length > 400 || _Contentmodel.seokeyword.Length > 400 || _Contentmodel.seodes.Length > 400)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }

            //修改自定义字段
            var _Fieldvaluelist = new List<Cms_FieldvalueInfo>();
            //获取所有自定义字段
            var _Fieldlist = Cms_Field.GetByContentidAndGroupid(Cms_Content.GetNearEffectiveColumnById(_Contentmodel.fatherid)?.id ?? _Contentmodel.fatherid);
            //获取已填写的自定义字段
            var _oldFieldvaluelist = Cms_Fieldvalue.GetByContentid(_Contentmodel.id);
            // Rows for fields that have no value yet are kept apart because they go through
            // InsertByList, while existing rows go through UpdateByList.
            var _newFieldvaluelist = new List<Cms_FieldvalueInfo>();
            if (_Fieldlist != null && _Fieldlist.Count > 0)
            {
                foreach (var item in _Fieldlist)
                {
                    // Fields that already have a stored value are updated. A field added after
                    // this item was created has no row yet, so a new one is inserted for it.
                    Cms_FieldvalueInfo model = _oldFieldvaluelist.Find(new Predicate<Cms_FieldvalueInfo>(m => m.fieldid == item.id));
                    if (model != null)
                    {
                        //文本框、文本域、附件、隐藏
                        model.fieldvalue = WebHelper.GetFormString(item.name);

                        // The stored row object is edited in place, so it keeps its id, columnid
                        // and fieldgroupid.
                        _Fieldvaluelist.Add(model);
                    }
                    else
                    {
                        model = new Cms_FieldvalueInfo();
                        // GetId is called here without the index argument that the add action
                        // passes.
                        model.id = RandomHelper.GetId();
                        // A new row's columnid is the field's own contentid, the column that
                        // defines the field.
                        model.columnid = item.contentid;
                        model.fieldgroupid = item.fieldgroupid;
                        model.contentid = _Contentmodel.id;
                        model.fieldid = item.id;
                        model.fieldvalue = WebHelper.GetFormString(item.name);
                        _newFieldvaluelist.Add(model);
                    }

                }
            }

            // Field values are written only after the item update returns true; on false, neither
            // list is written.
            if (Cms_Content.Update(_Contentmodel))
            {
                if (_Fieldvaluelist.Count > 0)
                {
                    Cms_Fieldvalue.UpdateByList(_Fieldvaluelist);
                }
                // InsertByList runs even with an empty list, while UpdateByList is skipped when
                // its list is empty.
                Cms_Fieldvalue.InsertByList(_newFieldvaluelist);
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// Needs an antiforgery token. Removal runs in this order: the list image file, then the
        /// field values, then the item row.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult cms_contentDel(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            Cms_ContentInfo model = Cms_Content.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在", (int)ReturnStatusCode.Fail);
            }
            // The stored listimg is mapped to a file path through GetMapPath; this step is skipped
            // when listimg is null or empty.
            if (!string.IsNullOrEmpty(model.listimg))
            {
                FileHelper.DeleteFile(FileHelper.GetMapPath(model.listimg));
            }
            // The file and the field values are removed before DelById, so they stay removed even
            // when DelById returns false and 删除失败 is shown.
            Cms_Fieldvalue.DelByContentid(id);
            if (Cms_Content.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// One action serves both the page and its data. GET renders the list view; POST dispatches
        /// on pageAction.
        /// </summary>
        public ActionResult cms_contentList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {
                if (pageAction == "getcolumnpage")
                {
                    // A missing fatherid gives 0. The reply lists the columns returned by
                    // GetColumnByFatherid for that parent.
                    long parentid = WebHelper.GetFormLong("fatherid", 0);
                    return Json(new ArrayMsg<int, string, List<Cms_ContentInfo>>((int)ReturnStatusCode.Success, "sucesss", Cms_Content.GetColumnByFatherid(parentid)));
                }
                else if (pageAction == "getcontentpage")
                {
                    long fatherid = WebHelper.GetFormLong("fatherid");
                    // Content paging needs a chosen column, so 0, a negative value or a missing
                    // value gives 请选择栏目.
                    if (fatherid < 1)
                    {
                        return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "请选择栏目"));
                    }
                    // GetChildColumnIds returns its ids as a single string, which is passed on as
                    // the fatherids filter.
                    string fatherids = Cms_Content.GetChildColumnIds(fatherid);

                    var page = new PageListInfo();
                    //可以根据实际业务需求追加搜索条件
                    page.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    // The defaults are page 1 with 20 rows, used when the form omits the values.
                    page.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    page.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    page.whereKey["fatherids"] = fatherids;

                    //执行存储过程名称
                    page.pageSource = "cms_contentList";

                    //执行
                    page = Cms_Content.GetContentPage(page);
                    // The reply carries the total row count from ret_AllCount and the current
                    // page's rows from ret_Table.
                    ArrayMsg<int, string, int, DataTable> _rModel = new ArrayMsg<int, string, int, DataTable>((int)ReturnStatusCode.Success, "sucesss", page.ret_AllCount, page.ret_Table);
                    page = null;
                    return Json(_rModel);
                }
                else
                {
                    //未知操作
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.UnknownError, "未知错误"));
                }
            }

            return View();
        }
        #endregion

        #region 自定义字段管理
        /// <summary>
        /// Shows one field definition; an id below 1, or an id that loads nothing, ends at a prompt
        /// page.
        /// </summary>
        public ActionResult cms_fieldInfo(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Cms_FieldInfo model = Cms_Field.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }

            return View(model);
        }

        /// <summary>
        /// A contentid of 0 is the default; the value is handed to the view as the column the new
        /// field will belong to.
        /// </summary>
        public ActionResult cms_fieldAdd(long contentid = 0)
        {
            ViewBag.Contentid = contentid;
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult cms_fieldAdd(string action = "add")
        {
            // The new field's id comes from GetId with no argument. contentid and fieldgroupid are
            // taken from the form as posted.
            Cms_FieldInfo _Model = new Cms_FieldInfo();
            _Model.id = RandomHelper.GetId();
            _Model.contentid = WebHelper.GetFormLong("contentid");
            _Model.fieldgroupid = WebHelper.GetFormLong("fieldgroupid");
            _Model.name = WebHelper.GetFormString("name");
            _Model.notes = WebHelper.GetFormString("notes");
            _Model.fieldtype = WebHelper.GetFormInt("fieldtype");
            _Model.labtype = WebHelper.GetFormInt("labtype");
            _Model.fieldmaxlength = WebHelper.GetFormInt("fieldmaxlength");
            _Model.defaultfieldvalue = WebHelper.GetFormString("defaultfieldvalue");
            _Model.tips = WebHelper.GetFormString("tips");
            _Model.isdisplay = WebHelper.GetFormInt("isdisplay");
            _Model.sort = WebHelper.GetFormInt("sort");

            // The name must be non-empty and at most 200 characters; the other strings have no
            // length check here.
            if (string.IsNullOrEmpty(_Model.name))
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "不能为空"));
            }
            else if (_Model.name.Length > 200)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }

            if (Cms_Field.Insert(_Model) > 0)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Success, "添加成功"));
            }
            else
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "添加失败"));
            }
        }

        /// <summary>
        /// Edit form for one field definition, with the same id and existence checks as the detail
        /// view.
        /// </summary>
        public ActionResult cms_fieldEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Cms_FieldInfo model = Cms_Field.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }

            return View(model);
        }

        [HttpPost]
        public ActionResult cms_fieldEdit()
        {
            // The existing field is loaded and its posted properties overwritten. contentid is
            // never reassigned, so the field stays on its column.
            long id = WebHelper.GetFormLong("id");
            if (id < 1)
            {
                return PromptView("参数错误", (int)ReturnStatusCode.Fail);
            }

            Cms_FieldInfo _Model = Cms_Field.GetById(id);
            if (_Model == null)
            {
                return PromptView("信息不存在", (int)ReturnStatusCode.Fail);
            }
            _Model.fieldgroupid = WebHelper.GetFormLong("fieldgroupid");
            _Model.name = WebHelper.GetFormString("name");
            _Model.notes = WebHelper.GetFormString("notes");
            _Model.fieldtype = WebHelper.GetFormInt("fieldtype");
            _Model.labtype = WebHelper.GetFormInt("labtype");
            _Model.fieldmaxlength = WebHelper.GetFormInt("fieldmaxlength");
            _Model.defaultfieldvalue = WebHelper.GetFormString("defaultfieldvalue");
            _Model.tips = WebHelper.GetFormString("tips");
            _Model.isdisplay = WebHelper.GetFormInt("isdisplay");
            _Model.sort = WebHelper.GetFormInt("sort");

            // This check answers in JSON, while the other outcomes use PromptView, so the caller
            // has to handle both shapes.
            if (_Model.name.Length > 200)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }

            if (Cms_Field.Update(_Model))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// Needs an antiforgery token and deletes the field definition by id; no field values are
        /// touched in this action.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult cms_fieldDel(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            if (Cms_Field.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// Same GET and POST split as the content list. Here getcolumnpage asks
        /// GetCanAddFiledColumnByFatherid for the columns under fatherid.
        /// </summary>
        public ActionResult cms_fieldList(string pageAction = "")
        {

            if (WebHelper.IsPost())
            {
                if (pageAction == "getcolumnpage")
                {
                    long parentid = WebHelper.GetFormLong("fatherid", 0);
                    return Json(new ArrayMsg<int, string, List<Cms_ContentInfo>>((int)ReturnStatusCode.Success, "sucesss", Cms_Content.GetCanAddFiledColumnByFatherid(parentid)));
                }
                else if (pageAction == "getpage")
                {
                    var page = new PageListInfo();
                    //可以根据实际业务需求追加搜索条件
                    page.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    page.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    page.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    // A missing contentid gives 0 as the column filter.
                    page.whereKey["contentid"] = WebHelper.GetFormLong("contentid", 0);
                    //执行存储过程名称
                    page.pageSource = "cms_fieldList";

                    //执行
                    page = Cms_Field.GetPageList(page);
                    ArrayMsg<int, string, int, DataTable> _rModel = new ArrayMsg<int, string, int, DataTable>((int)ReturnStatusCode.Success, "sucesss", page.ret_AllCount, page.ret_Table);
                    page = null;
                    return Json(_rModel);
                }
                else
                {
                    //未知操作
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.UnknownError, "未知错误"));
                }
            }

            return View();
        }
        #endregion

        #region 自定义字段组管理
        /// <summary>
        /// Shows one field group; an id below 1, or an id that loads nothing, ends at a prompt
        /// page.
        /// </summary>
        public ActionResult cms_fieldgroupInfo(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Cms_FieldgroupInfo model = Cms_Fieldgroup.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }

            return View(model);
        }

        /// <summary>
        /// A contentid of 0 is the default; the value is handed to the view for the new group.
        /// </summary>
        public ActionResult cms_fieldgroupAdd(long contentid = 0)
        {
            ViewBag.Contentid = contentid;
            Load();
            return View();
        }
        [HttpPost]
        public ActionResult cms_fieldgroupAdd(string action = "add")
        {
            // The group gets an id from GetId; name, contentid and sort are taken from the form.
            Cms_FieldgroupInfo _Model = new Cms_FieldgroupInfo();
            _Model.id = RandomHelper.GetId();
            _Model.name = WebHelper.GetFormString("name");
            _Model.contentid = WebHelper.GetFormLong("contentid");
            _Model.sort = WebHelper.GetFormInt("sort");

            // The name must be non-empty and at most 200 characters.
            if (string.IsNullOrEmpty(_Model.name))
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "不能为空"));
            }
            else if (_Model.name.Length > 200)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }

            if (Cms_Fieldgroup.Insert(_Model) > 0)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Success, "添加成功"));
            }
            else
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "添加失败"));
            }
        }

        /// <summary>
        /// Edit form for one field group, with the same id and existence checks as the detail view.
        /// </summary>
        public ActionResult cms_fieldgroupEdit(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在");
            }
            Cms_FieldgroupInfo model = Cms_Fieldgroup.GetById(id);
            if (model == null)
            {
                return PromptView("信息不存在");
            }

            return View(model);
        }

        [HttpPost]
        public ActionResult cms_fieldgroupEdit()
        {
            // Unlike the other edit actions, this one builds a fresh model from the form instead
            // of loading the stored group. Every column, contentid included, takes the posted
            // value, and the id is passed to Update without a range or existence check.
            Cms_FieldgroupInfo _Model = new Cms_FieldgroupInfo();
            _Model.id = WebHelper.GetFormLong("id");
            _Model.name = WebHelper.GetFormString("name");
            _Model.contentid = WebHelper.GetFormLong("contentid");
            _Model.sort = WebHelper.GetFormInt("sort");

            // Only the length is checked, so an empty name is passed to Update.
            if (_Model.name.Length > 200)
            {
                return Json(new ModelMsg<int, string>((int)ReturnStatusCode.Fail, "字符超出"));
            }

            if (Cms_Fieldgroup.Update(_Model))
            {
                return PromptView("编辑成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("编辑失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// Needs an antiforgery token and deletes the group by id alone.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult cms_fieldgroupDel(long id = -1)
        {
            if (id < 1)
            {
                return PromptView("ID不存在", (int)ReturnStatusCode.Fail);
            }
            if (Cms_Fieldgroup.DelById(id))
            {
                return PromptView("删除成功", (int)ReturnStatusCode.Success);
            }
            else
            {
                return PromptView("删除失败", (int)ReturnStatusCode.Fail);
            }
        }

        /// <summary>
        /// POST accepts only getpage, filtered by keyword; any other pageAction gets the
        /// UnknownError reply.
        /// </summary>
        public ActionResult cms_fieldgroupList(string pageAction = "")
        {
            if (WebHelper.IsPost())
            {
                if (pageAction == "getpage")
                {
                    var page = new PageListInfo();
                    //可以根据实际业务需求追加搜索条件
                    page.pageIndex = WebHelper.GetFormInt("pageIndex", 1);
                    page.pageSize = WebHelper.GetFormInt("pageSize", 20);

                    page.whereKey["keyword"] = WebHelper.GetFormString("keyword");
                    //执行存储过程名称
                    page.pageSource = "cms_fieldgroupList";

                    //执行
                    page = Cms_Fieldgroup.GetPageList(page);
                    ArrayMsg<int, string, int, DataTable> _rModel = new ArrayMsg<int, string, int, DataTable>((int)ReturnStatusCode.Success, "sucesss", page.ret_AllCount, page.ret_Table);
                    page = null;
                    return Json(_rModel);
                }
                else
                {
                    //未知操作
                    return Json(new ModelMsg<int, string>((int)ReturnStatusCode.UnknownError, "未知错误"));
                }
            }
            return View();
        }
        #endregion
    }
}
