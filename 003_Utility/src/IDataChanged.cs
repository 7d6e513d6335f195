/*
 * Callback contract that receives a batch of change notifications.
 */
using System.Collections.Generic;

namespace Utility
{
    public interface IDataChanged
    {
        void onChanged(List<NotifyInfo> lstNotifyInfo);
    }
}
