/*
 * Marker attribute without data, placed on option classes such as CorsConfig. Derived classes
 * inherit it.
 */
namespace Veldevo.Library.AspNetCore.Options
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class AutoIOptionsAttribute : Attribute
    {
        public AutoIOptionsAttribute() { }
    }
}
