/*
 * Payment state taken from the status reply. None and Created both equal 0.
 */
namespace Clients.Click.Enums;

public enum PaymentStatus
{
    None = 0,
    Created = 0,
    Processing = 1,
    Completed = 2
}
