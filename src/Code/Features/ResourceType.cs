namespace Code.Features
{
    /// <summary>
    /// Resource kinds; the int value indexes every per-resource list (ResourceTools.NUMRES
    /// entries), so Count must stay equal to NUMRES. Food, Wood and Science are the categories;
    /// Fruit and Meat are the food resources that the Food conversion table links.
    /// </summary>
    public enum ResourceType
    {
        Food,
        Wood,
        Science,
        Fruit,
        Meat,
        Count
    }
}
