/*
 * Carries the arguments of a payment error callback. Which properties are filled depends on the
 * constructor used.
 */
using System;

namespace Com.Razorpay {
  public class PaymentErrorEventArgs: EventArgs {
    public int P0 { get; private set; }
    public string P1 { get; private set; }
    public int Pos0 { get; private set; }
    public string Pos1 { get; private set; }
    public PaymentData P2 { get; private set; }
    /// <summary>
    /// Used by the listener without PaymentData: it sets P0 and P1 only, leaving Pos0 at 0 and Pos1
    /// and P2 null.
    /// </summary>
    public PaymentErrorEventArgs (int p0,string p1)
    {
      P0 = p0;
      P1 = p1;
    }

    public PaymentErrorEventArgs (int pos0,string pos1,PaymentData p2)
    {
      Pos0 = pos0;
      Pos1 = pos1;
      P2 = p2;
    }
  }
}
