/*
 * Handles chunked uploads in two kinds of call. FileSave stores each posted chunk as
 * /upload/temp/<guid>/<chunk><ext>. FileMerge then joins every chunk in that folder into
 * /upload/temp/<fileName>, deleting the chunks and the folder. The guid form value ties the calls
 * together, so all FileSave calls must finish before FileMerge. CombineWithin keeps every path
 * built from form values inside its base directory.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using System.Net.Http.Headers;
using Ralvovo.Core;
using Ralvovo.Web.Framework;

namespace Ralvovo.Web.Api.Controllers
{
    [Area("Api")]
    public class UploadFileController : BaseApiController
    {
        /// <summary>
        /// 从页面跳转过来以后保存一下Token到Cookies或者session
        /// </summary>
        /// <returns></returns>
        public IActionResult Upload()
        {
            //保存当前Token到cookies或者session
            //作为上传文件的保存
            ViewBag.Token = HttpContext.Request.Headers["Authorization"];
            // The Authorization header value is copied into ViewBag.Token for the view; it is
            // empty when the header is absent.
            return View();
        }


        [HttpPost]
        public async Task<IActionResult> FileSave()
        {
            string TmpPath = FileHelper.GetMapPath("/upload/temp/");
            var files =Request.Form.Files;
            // The total counts every posted file, including zero-length ones that the loop skips.
            long size = files.Sum(f => f.Length);
            // full path to file in temp location
            foreach (var file in files)
            {
                if (file.Length > 0)
                {
                    //文件后缀
                    string fileExt = Path.GetExtension(file.FileName);
                    //创建每次上传文件的文件夹
                    string temporary = CombineWithin(TmpPath, Request.Form["guid"]);
                    // A null means guid was missing or resolved outside the temp folder; the
                    // request stops there, though earlier files in the loop may already be
                    // written.
                    if (temporary == null)
                    {
                        return BadRequest();
                    }
                    //判断文件夹是否存在，不存在创建文件夹
                    if (!Directory.Exists(temporary))
                    {
                        Directory.CreateDirectory(temporary);
                    }
                    //合成二进制文件
                    string filePath = CombineWithin(temporary, (string)Request.Form["chunk"] + fileExt);
                    if (filePath == null)
                    {
                        return BadRequest();
                    }
                    using (var stream = new FileStream(filePath, FileMode.Create))
                    {
                        await file.CopyToAsync(stream);
                    }
                }
            }
            return Ok(new { filenumber = files.Count, filesize = size });
        }

        [HttpPost]
        public async Task<IActionResult> FileMerge()
        {
            string TmpPath = FileHelper.GetMapPath("/upload/temp/");          
            bool result = false;
            string errmsg = "";
            try
            {
                //guid用于区分用户上传的同名文件
                string temporary = CombineWithin(TmpPath, Request.Form["guid"]);
                if (temporary == null)
                {
                    throw new ArgumentException("guid");
                }
                string filename = Request.Form["fileName"];
                string fileExt = Path.GetExtension(filename);
                string mergedPath = CombineWithin(TmpPath, filename);
                if (mergedPath == null)
                {
                    throw new ArgumentException("fileName");
                }
                // Only chunks present at this moment are merged.
                string[] infile = Directory.GetFiles(temporary);

                //通过FileStream把文件块二进制读出合併一目的路径文件
                using (var fs = new FileStream(mergedPath, FileMode.Create))
                {
                    // Ordering by length first makes numeric names sort numerically: "2.mp4" comes
                    // before "10.mp4", while plain string order would put "10" first.
                    foreach (var part in infile.OrderBy(x => x.Length).ThenBy(x => x))
                    {
                        //获取文件块
                        var bytes = System.IO.File.ReadAllBytes(part);
                        //把文件块写入创建的文件
                        await fs.WriteAsync(bytes, 0, bytes.Length);
                        //释放文件块
                        bytes = null;
                        //删除文件块
                        System.IO.File.Delete(part);
                    }
                    //删除根路径文件夹
                    Directory.Delete(temporary);
                    result = true;
                   
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the ArgumentException for a bad guid or fileName,
                // becomes success false with its message; the HTTP status is 200 either way.
                result = false;
                errmsg = ex.Message;
            }
            if(result)
            {
                return Ok(new { success = true, msg = "" });
            }
            else
            {
                return Ok(new { success = false, msg = errmsg});
            }
        }

        /// <summary>
        /// Returns the full path of name under baseDir, or null when it would leave it. A separator
        /// is added to root so that a sibling such as "temp2" cannot match a "temp" prefix. The
        /// length check rejects names that resolve to root itself, such as an empty or "." name.
        /// For example, "../x" under /upload/temp/ resolves to /upload/x and yields null.
        /// </summary>
        private static string CombineWithin(string baseDir, string name)
        {
            string root = Path.GetFullPath(baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(Path.Combine(root, name ?? ""));
            if (full.Length <= root.Length || !full.StartsWith(root, StringComparison.Ordinal))
            {
                return null;
            }
            return full;
        }
    }

    /// <summary>
    /// 可支持大文件上传
    /// </summary>
    public class MyViewModel
    {
        /// <summary>
        /// Filled from the streamed form's Username field by ToolController.ReceiveUploadBigFile.
        /// </summary>
        public string Username { get; set; }
    }
}
