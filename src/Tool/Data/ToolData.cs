// The namespace that some controllers import (using Ralvovo.Tool.Data;) without taking a type from it.
namespace Ralvovo.Tool.Data
{
}
