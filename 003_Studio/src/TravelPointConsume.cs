/*
 * Consumes travel points; a shortage ends the sequence at once as not consumed, with no dialog or
 * message.
 */
using System;

public class TravelPointConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get { return ConsumeType.TravelPoint; } }
    
    public TravelPointConsume()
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
