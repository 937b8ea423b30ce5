namespace strange.extensions.command.api
{
	/// A list of Command components
	public enum CommandKeys
    {
        //Pool of commands
        COMMAND_POOL = 0
    }
}
