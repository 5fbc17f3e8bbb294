/*
 * Declares three permission queries: CRM write, CRM read and viewing confidential information.
 */
using VetDesktop.data;

namespace VetDesktop.crm.data
{
    interface Rights
    {
        bool HasWriteCrmRights();
        bool HasReadCrmRights();
        bool CanSeeConfidentialInfo();
    }
}
