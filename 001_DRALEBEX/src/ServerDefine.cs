/// <summary>
/// Commands to start or stop a server, with result and status enums declared below.
/// </summary>
public enum eServerCommand
{
    eSERVER_COMMAND_START = 0,
    eSERVER_COMMAND_STOP = 1,
}

public enum eServerCommandResult
{
    eSERVER_COMMAND_RESULT_NOT_REGISTERD = 0,
    eSERVER_COMMAND_RESULT_STARTED = 1,
    eSERVER_COMMAND_RESULT_STOPPED = 2,
    eSERVER_COMMAND_RESULT_ALERADY_STARTED = 3,
    eSERVER_COMMAND_RESULT_ALERADY_STOPPED = 4,
}

/// <summary>
/// Zero means not registered here, as in the result enum, so a default-initialized status reads as
/// unregistered.
/// </summary>
public enum eServerStatus
{
    eSERVER_STATUS_NOT_REGISTERD = 0,
    eSERVER_STATUS_STARTTING = 1,
    eSERVER_STATUS_RUNNING = 2,
    eSERVER_STATUS_STOPPING = 3,
    eSERVER_STATUS_STOPPED = 4,
}
