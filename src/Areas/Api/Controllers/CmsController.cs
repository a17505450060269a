/*
 * Provides JSON endpoints for content records whose custom fields belong to a parent column
 * record. ContentAdd creates a content row under a system module-field parent. It also creates one
 * field value per field defined for that parent and the posted field group, reading each value
 * from the form field named after the field. ContentGetById returns a record together with its
 * field values flattened into a name-to-value table. The remaining actions each increment one
 * counter. Every action rejects ids below 1 before any storage call.
 */
using Microsoft.AspNetCore.Mvc;
using Ralvovo.Core;
using Ralvovo.Model.Cms;
using static Ralvovo.Model.GlobalVariable;
using Ralvovo.Services.Cms;
using Ralvovo.Web.Controllers;
using Ralvovo.Web.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Ralvovo.Web.Areas.Api.Controllers
{
    [Area("Api")]
    public class CmsController : Ralvovo.Web.Framework.BaseApiController
    {
        /// <summary>
        /// 添加Content
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult ContentAdd(long fatherid = 0)
        {
            if (fatherid < 1)
            {
                return PromptViewFail("参数错误");
            }

            Cms_ContentInfo ccinfo = Cms_Content.GetById(fatherid);
            if (ccinfo == null)
            {
                return PromptViewFail("信息不存在");
            }
            // New content is accepted only under a parent whose type is 1 and whose issystem is 1.
            // Any other parent is rejected.
            if (!(ccinfo.type == 1 && ccinfo.issystem == 1))//类型不是模块字段 或 不是系统栏目  这样的字段不能被更新 
            {
                return PromptViewFail("信息不合法");
            }



            // Each id generated in this request calls RandomHelper.GetId with idSeed and then
            // increments it. The content row gets seed 0 and the field values get 1, 2, 3 for
            // three fields.
            int idSeed = 0;
            long fieldgroupid = WebHelper.GetFormLong("fieldgroupid", 0);

            Cms_ContentInfo ccinfonew = new Cms_ContentInfo();
            ccinfonew.id = RandomHelper.GetId(idSeed);//主键            
            ccinfonew.type = 0;
            ccinfonew.fatherid = fatherid;
            // Language defaults to 100 when the form omits it. The counters, lock and delete flags
            // all start at 0.
            ccinfonew.language = WebHelper.GetFormInt("language", 100);
            ccinfonew.chid = WebHelper.GetFormLong("chid");
            ccinfonew.name = WebHelper.GetFormString("name");
            ccinfonew.listimg = WebHelper.GetFormString("listimg");
            ccinfonew.introduce = WebHelper.GetFormString("introduce");
            ccinfonew.sort = WebHelper.GetFormInt("sort");
            ccinfonew.islock = 0;
            ccinfonew.isdel = 0;
            ccinfonew.createtime = DateTime.Now;
            ccinfonew.refreshtime = DateTime.Now;
            ccinfonew.viewcount = 0;
            ccinfonew.likecount = 0;
            ccinfonew.badcommentcount = 0;
            ccinfonew.commentcount = 0;
            ccinfonew.collectioncount = 0;
            ccinfonew.seotitle = WebHelper.GetFormString("seotitle");
            ccinfonew.seokeyword = WebHelper.GetFormString("seokeyword");
            ccinfonew.seodes = WebHelper.GetFormString("seodes");
            ccinfonew.issystem = 0;
            idSeed++;


            List<Cms_FieldvalueInfo> fieldvalueList = new List<Cms_FieldvalueInfo>();

            // Fields are found by the parent id plus the posted fieldgroupid, which is 0 when
            // absent. A null or empty list just creates content with no field values.
            List<Cms_FieldInfo> listfields = Cms_Field.GetByContentidAndGroupid(fatherid, fieldgroupid);
            if (listfields != null && listfields.Count > 0)
            {
                Cms_FieldvalueInfo cfinfonew;
                foreach (Cms_FieldInfo finfo in listfields)
                {
                    cfinfonew = new Cms_FieldvalueInfo();

                    cfinfonew.id = RandomHelper.GetId(idSeed);//主键
                    cfinfonew.columnid = fatherid;
                    cfinfonew.fieldgroupid = finfo.fieldgroupid;
                    cfinfonew.contentid = ccinfonew.id;
                    cfinfonew.fieldid = finfo.id;
                    // Each value is read from the form field whose name is the field's name, so
                    // the client must post one form key per defined field.
                    cfinfonew.fieldvalue = WebHelper.GetFormString(finfo.name);

                    fieldvalueList.Add(cfinfonew);
                    idSeed++;
                }
            }

            // Field values are inserted only after the content insert reports at least one row, so
            // no values are written for a content row that failed. The reply depends only on that
            // content insert.
            int rows = Cms_Content.Insert(ccinfonew);//添加信息
            if (rows > 0)
            {

                if (fieldvalueList != null && fieldvalueList.Count > 0)
                {
                    Cms_Fieldvalue.InsertByList(fieldvalueList);
                }





                return PromptViewSucess("sucess");
            }

            return PromptViewFail("erro");
        }

        /// <summary>
        /// 获得Content
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult ContentGetById(long id = 0)
        {
            if (id < 1)
            {
                return PromptViewFail("参数错误");
            }

            Cms_ContentInfo ccinfo = Cms_Content.GetById(id);
            if (ccinfo == null)
            {
                return PromptViewFail("信息不存在");
            }

            // The record must also resolve through GetNearEffectiveColumnById. Otherwise the call
            // fails with its own "信息不存在2" message, distinct from a missing id.
            Cms_ContentInfo ccinfocheck = Cms_Content.GetNearEffectiveColumnById(ccinfo.id);
            if (ccinfocheck == null)
            {
                return PromptViewFail("信息不存在2");
            }

            DataTable dt = Cms_Fieldvalue.GetTableByColumnidAndContentid(ccinfo.id);
            Hashtable obj = new Hashtable();
            // Hashtable.Add throws on a duplicate key, so two value rows with the same name raise
            // an exception instead of one overwriting the other.
            foreach (DataRow dr in dt.Rows)
            {
                obj.Add(dr["name"], dr["fieldvalue"]);
            }




            // The reply carries the raw content record as model and the field values as item,
            // keyed by field name.
            return Json(new
            {
                statusCode = ReturnStatusCode.成功,
                msg = "sucess",
                model = ccinfo,
                item = obj
            });
        }


        /// <summary>
        /// 浏览量+1
        /// </summary>
        [HttpPost]
        public JsonResult ContentViewcountAddOne(long contentid = 0)
        {
            if (contentid < 1)
            {
                return PromptViewFail("参数错误");
            }
            // Success is reported only when the service call returns true. A false result, for
            // example for an id the service does not update, yields "erro".
            if (Cms_Content.UpViewcountAddOne(contentid))
            {
                return PromptViewSucess("sucess");
            }

            return PromptViewFail("erro");
        }

        /// <summary>
        /// 赞+1
        /// </summary>
        [HttpPost]
        public JsonResult ContentLikecountAddOne(long contentid = 0)
        {
            if (contentid < 1)
            {
                return PromptViewFail("参数错误");
            }
            // Same pattern as the view counter, applied to the like count.
            if (Cms_Content.UpLikecountAddOne(contentid))
            {
                return PromptViewSucess("sucess");
            }

            return PromptViewFail("erro");
        }

        /// <summary>
        /// 差评+1
        /// </summary>
        [HttpPost]
        public JsonResult ContentBadcommentcountAddOne(long contentid = 0)
        {
            if (contentid < 1)
            {
                return PromptViewFail("参数错误");
            }
            // Same pattern again, for the bad-comment count.
            if (Cms_Content.UpBadcommentcountAddOne(contentid))
            {
                return PromptViewSucess("sucess");
            }

            return PromptViewFail("erro");
        }

    }
}
