namespace Pack
{
    /// <summary>
    /// Look of a ButtonEx, read by its template.
    /// </summary>
    public enum ButtonType
    {
        Normal
    }
}
