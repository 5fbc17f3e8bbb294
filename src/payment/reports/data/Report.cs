namespace VetDesktop.payment.reports.data
{
    /// <summary>
    /// Строка отчёта о продажах.
    /// No screen reads a report yet, so its fields are left to the report's screen.
    /// </summary>
    public class Report
    {
    }
}
