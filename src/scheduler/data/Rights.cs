/*
 * Two permission checks: handling global scheduler events and handling one's own scheduler events.
 */
namespace VetDesktop.scheduler.data
{
    interface Rights
    {
        bool CanHandleGlobalSchedulerEvents();

        bool CanHandleOwnSchedulerEvents() ;
    }

}
