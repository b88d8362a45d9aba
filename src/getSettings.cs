namespace ProjectSettings
{
    /// <summary>
    /// The project's settings as BaglantiClass creates them; it holds nothing that the program reads yet.
    /// </summary>
    public class getSettings
    {
    }
}
