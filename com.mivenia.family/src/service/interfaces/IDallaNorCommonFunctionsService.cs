/*
 * Declares a contract that is both a business and an application service, for reading and writing
 * an export time stamp, enabling document opening, connecting to the database and adjusting the
 * trace log level.
 */
using System;
using System.Windows.Forms;

using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.family.service.interfaces
{
    public interface IDallaNorCommonFunctionsService : IBusinessService, IApplicationService
    {
        bool ReadExportTimeStamp(out DateTime timeStamp);
        void WriteExportTimeStamp(DateTime timeStamp);
        void EnableOpenDocument(bool bEnalble);
        bool ConnectToDatabase();
        void ConfirmAndAdjustTracingLoglevel(IMessageService messageService);
    }
}
