// Namespaces that src/Areas/Api/Controllers/CmsController.cs imports though it uses no type from them.
namespace Ralvovo.Web.Models { }
namespace Ralvovo.Web.Controllers { }
