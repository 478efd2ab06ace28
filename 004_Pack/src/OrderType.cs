namespace Pack
{
    /// <summary>
    /// What PhotoList sorts its files by; CreationTime is the default (0).
    /// </summary>
    public enum OrderType
    {
        CreationTime,
        Name
    }

    /// <summary>
    /// Direction of the PhotoList sort; ascending (Order) is the default (0).
    /// </summary>
    public enum OrderType2
    {
        Order,
        OrderByDescending
    }
}
