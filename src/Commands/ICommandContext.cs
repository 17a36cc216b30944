namespace ImageEditor.Commands
{
    /// <summary>
    /// The data a command takes through SetContext. Each command casts it to its own context
    /// class.
    /// </summary>
    interface ICommandContext
    {
    }
}
