/*
 * Callback contract for adding a payment, which returns an int, and for updating a payment at a
 * position.
 */
using VetDesktop.payment.data;

namespace VetDesktop.payment
{
    interface PaymentHandler
    {
        void UpdatePayment(Payment payment, int position);
        int AddPayment(Payment payment);
    }
}
