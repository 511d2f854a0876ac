/*
 * Consumes gacha points; a shortage opens a fixed shortage dialog and, whatever the reply, ends
 * the sequence as not consumed once the dialog closes.
 */
using System;

public class GachaPointConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.GachaPoint; } }

    public GachaPointConsume()
    {
    }

    protected override void BeginShortageInstruction( int value )
    {
        DialogMessage.Open( DIALOG_KIND.GACHA_NORMAL_POINT_SHORTAGE , null , ( WindowResponse.Reply rep )=>
        {
            this.EndInstruction( false , 0 );
        });
    }

    protected override void EndInstruction( bool consume , int consume_value )
    {
        base.EndInstruction( consume , consume_value );
    }
}
