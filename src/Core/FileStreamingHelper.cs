using System.Globalization;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Microsoft.Net.Http.Headers;

namespace Ralvovo.Core
{
    /// <summary>
    /// Large uploads: the multipart body is copied file by file to disk instead of being bound as a form.
    /// </summary>
    public static class FileStreamingHelper
    {
        /// <summary>
        /// Saves every file part of the multipart request in targetDir (a physical folder) under its own file name and
        /// returns the other form fields for binding. When the form was already read (the base controller reads it for
        /// the request log), its files are saved from there.
        /// </summary>
        public static async Task<FormValueProvider> StreamFiles(HttpRequest request, string targetDir)
        {
            if (!MediaTypeHeaderValue.TryParse(request.ContentType, out var contentType) || !contentType.MediaType.Equals("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Expected a multipart request, but got " + request.ContentType);
            Directory.CreateDirectory(targetDir);
            var form = request.HttpContext.Features.Get<IFormFeature>()?.Form;
            if (form != null)
            {
                foreach (var file in form.Files)
                {
                    using var target = File.Create(Path.Combine(targetDir, SafeName(file.FileName)));
                    await file.CopyToAsync(target);
                }
                return new FormValueProvider(BindingSource.Form, form, CultureInfo.CurrentCulture);
            }

            var fields = new KeyValueAccumulator();
            string boundary = HeaderUtilities.RemoveQuotes(contentType.Boundary).Value;
            var reader = new MultipartReader(boundary, request.Body);
            var section = await reader.ReadNextSectionAsync();
            while (section != null)
            {
                if (ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var disposition))
                {
                    if (disposition.DispositionType.Equals("form-data") && (!StringSegment.IsNullOrEmpty(disposition.FileName) || !StringSegment.IsNullOrEmpty(disposition.FileNameStar)))
                    {
                        string name = (disposition.FileNameStar.HasValue ? disposition.FileNameStar : disposition.FileName).Value;
                        using var target = File.Create(Path.Combine(targetDir, SafeName(HeaderUtilities.RemoveQuotes(name).Value)));
                        await section.Body.CopyToAsync(target);
                    }
                    else if (disposition.DispositionType.Equals("form-data"))
                    {
                        string key = HeaderUtilities.RemoveQuotes(disposition.Name).Value;
                        using var streamReader = new StreamReader(section.Body, Encoding.UTF8);
                        fields.Append(key, await streamReader.ReadToEndAsync());
                    }
                }
                section = await reader.ReadNextSectionAsync();
            }
            return new FormValueProvider(BindingSource.Form, new FormCollection(fields.GetResults()), CultureInfo.CurrentCulture);
        }

        private static string SafeName(string fileName)
        {
            string name = Path.GetFileName((fileName ?? "").Replace('\\', '/'));
            return string.IsNullOrEmpty(name) || name == "." || name == ".." ? RandomHelper.GetId().ToString() : name;
        }
    }
}
