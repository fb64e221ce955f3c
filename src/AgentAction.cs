/// <summary>
/// What a crowd agent is doing; a standing agent has arrived.
/// </summary>
public enum AgentAction
{
    DT_CROWDAGENT_ACTION_STAND = 0,
}
