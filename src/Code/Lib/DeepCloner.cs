namespace Code.Lib
{
    /// <summary>
    /// Deep copy of a serializable object, made by a round trip through the game's serializer.
    /// </summary>
    public static class DeepCloner
    {
        public static T Clone<T>(T _value)
        {
            return _value.Serialize(true).Deserialize<T>();
        }
    }
}
