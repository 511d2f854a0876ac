/*
 * Consumes peridot points; on a shortage it posts a short instant message and ends at once as not
 * consumed, inside the Consume call.
 */
using System;

public class PeridotPointConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get { return ConsumeType.PeridotPoint; } }
    
    public PeridotPointConsume()
    {
    }

    protected override void BeginShortageInstruction(int value)
    {
        SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get("SCOUT_LESS_POINT") );
        this.EndInstruction(false, 0);
    }

    protected override void EndInstruction(bool consume, int consume_value)
    {
        base.EndInstruction(consume, consume_value);
    }
}
