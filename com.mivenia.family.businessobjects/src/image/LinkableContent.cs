/*
 * Either plain text (IsPlain true, LinkText empty) or a link whose title is LinkText and whose
 * target is PlainText.
 */
namespace com.mivenia.family.businessobjects.image
{
    public class LinkableContent
    {
        public static LinkableContent Plain (string text)
        {
            return new LinkableContent { IsPlain = true, PlainText = text, LinkText = string.Empty};
        }

        public static LinkableContent Link(string title, string value)
        {
            // Here PlainText holds the link value, not display text.
            return new LinkableContent { IsPlain = false, PlainText = value, LinkText = title };
        }
        public string LinkText { get; private set; }
        public string PlainText { get; private set; }
        public bool IsPlain { get; private set; }
    }
}
