namespace MainGame
{
    /// <summary>
    /// A key the player carries, listed by PlayerInventory.
    /// </summary>
    [System.Serializable]
    public class Key
    {
    }
}
