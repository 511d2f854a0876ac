/*
 * Menu panel that reads a product string from a text field and, when the button is pressed, starts
 * a Facebook canvas payment for one unit of it with the purchaseitem action.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);
            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            FacebookDelegate<IPayResult> callback = this.HandleResult;
            FB.Canvas.Pay(
                this.payProduct,
                "purchaseitem",
                quantity: 1,
                callback: callback);
        }
    }
}
