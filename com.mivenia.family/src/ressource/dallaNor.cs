// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace dallaNor
{
    public static class DlgReviewExportedPersons
    {
        public static string btnCancelConfirmation => "btnCancelConfirmation";
        public static string caption => "caption";
        public static string description => "description";
        public static string description2 => "description2";
    }

    public static class HelpAddresses
    {
        public static string EximPersonReview => "EximPersonReview";
    }
}
