namespace Ralvovo.Factory
{
    /// <summary>
    /// Form binding leaves an empty text as null, and every column is "not null": this turns the entity's null texts into "".
    /// </summary>
    public static class NullText
    {
        public static T Empty<T>(T entity)
        {
            foreach (var p in typeof(T).GetProperties())
                if (p.PropertyType == typeof(string) && p.CanWrite && p.GetValue(entity) == null)
                    p.SetValue(entity, "");
            return entity;
        }
    }
}
