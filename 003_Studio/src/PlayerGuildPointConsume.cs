/*
 * Consumes player guild points; a shortage ends the sequence at once as not consumed, and nothing
 * is shown.
 */
using System;

public class PlayerGuildPointConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get { return ConsumeType.PlayerGuildPoint; } }
    
    public PlayerGuildPointConsume()
    {
    }

    protected override void BeginShortageInstruction(int value)
    {
        EndInstruction(false, 0);
    }

    protected override void EndInstruction(bool consume, int consume_value)
    {
        base.EndInstruction(consume, consume_value);
    }
}
