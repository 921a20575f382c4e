/*
 * Declares two GooglePay overloads that take a UPI ID and merchant code, one per request type.
 */
using ObvaTia.Data; // AddInvestmentRequest

namespace ObvaTia
{
    public interface IAppPaymentService
    {
        void GooglePay(AddInvestmentRequest addInvestmentRequest, string upiId, string merchantCode);
        void GooglePay(AddDepositRequest addDepositRequest, string upiId, string merchantCode);
    }
}
