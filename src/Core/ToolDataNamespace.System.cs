// SystemController (and others) write "using Ralvovo.Tool.Data;" though they use no type from it; this declares the namespace.
namespace Ralvovo.Tool.Data
{
}
