/*
 * Consumes deco points; on a shortage it posts a short instant message and ends at once as not
 * consumed, so the caller's callback runs inside the Consume call.
 */
using System;

public class DecoPointConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get { return ConsumeType.DecoPoint; } }
    
    public DecoPointConsume()
    {
    }

    protected override void BeginShortageInstruction(int value)
    {
        SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get("SCOUT_LESS_DECO_POINT") );
        this.EndInstruction(false, 0);
    }

    protected override void EndInstruction(bool consume, int consume_value)
    {
        base.EndInstruction(consume, consume_value);
    }
}
