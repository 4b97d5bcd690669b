namespace InkCollection
{
    /// <summary>
    /// The hand an examinee writes with; it is saved as "Left" or "Right".
    /// </summary>
    public enum HandType
    {
        Left,
        Right
    }
}
