/*
 * Draws a product text field and a Call Pay button; clicking passes the typed product,
 * "purchaseitem", 1, five nulls and the shared HandleResult callback to FB.Canvas.Pay.
 */
using Facebook.Unity;
using UnityEngine;

namespace Facebook.Unity.Example
{
    class Pay : MenuBase
    {
        string payProduct = string.Empty;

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
            FB.Canvas.Pay(this.payProduct, "purchaseitem", 1, null, null, null, null, null, this.HandleResult);
        }
    }
}
