namespace Ralvovo.Services
{
    /// <summary>
    /// Puts "" in the null string properties of an entity before it is written (the columns are not null;
    /// form binding leaves empty fields null).
    /// </summary>
    internal static class NullText
    {
        public static T Fill<T>(T entity)
        {
            foreach (var p in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite && p.GetValue(entity) == null))
                p.SetValue(entity, "");
            return entity;
        }
    }
}
