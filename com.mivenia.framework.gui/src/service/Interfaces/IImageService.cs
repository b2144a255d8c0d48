/*
 * Dialog service that supplies images and icons. It returns an image per validation severity, per
 * numeric id or per item name, and an icon per item name. It also offers fixed icon and image
 * pairs for error, warning, info and question.
 */
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;
using System.Drawing;

namespace com.mivenia.framework.gui.service.Interfaces
{
    public interface IImageService : IDialogService
    {
        Image GetImage(Severity severity);

        Image GetImage(int id);

        Image GetImage(string itemName);

        Icon GetIcon(string itemName);

        Icon ErrorIcon
        {
            get;
        }

        Image ErrorImage
        {
            get;
        }

        Icon WarningIcon
        {
            get;
        }

        Image WarningImage
        {
            get;
        }

        Icon InfoIcon
        {
            get;
        }

        Image InfoImage
        {
            get;
        }

        Icon QuestionIcon
        {
            get;
        }

        Image QuestionImage
        {
            get;
        }
    }
}
