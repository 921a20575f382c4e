/*
 * Carries the arguments of a payment success callback in one of two shapes.
 */
using System;

namespace Com.Razorpay {
  public class PaymentSuccessEventArgs: EventArgs {
    public string P0 { get; private set; }
    public string Pos0 { get; private set; }
    public PaymentData P1 { get; private set; }
    /// <summary>
    /// Sets only P0; Pos0 and P1 stay null.
    /// </summary>
    public PaymentSuccessEventArgs (string p0)
    {
      P0 = p0;
    }

    /// <summary>
    /// Sets Pos0 and P1, leaving P0 null.
    /// </summary>
    public PaymentSuccessEventArgs (string pos0,PaymentData p1)
    {
      Pos0 = pos0;
      P1 = p1;
    }
  }
}
