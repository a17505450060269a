using Microsoft.AspNetCore.Mvc;

namespace Ralvovo.Web.Framework
{
    /// <summary>
    /// Writes image bytes (e.g. the captcha drawn by Randoms.CreateRandomImage) with their content type, not cached.
    /// </summary>
    public class ImageResult : ActionResult
    {
        private readonly byte[] _image;
        private readonly string _contentType;

        public ImageResult(byte[] image, string contentType)
        {
            _image = image ?? Array.Empty<byte>();
            _contentType = contentType;
        }

        public override async Task ExecuteResultAsync(ActionContext context)
        {
            var response = context.HttpContext.Response;
            response.ContentType = _contentType;
            response.Headers.CacheControl = "no-cache, no-store";
            response.ContentLength = _image.Length;
            await response.Body.WriteAsync(_image);
        }
    }
}
