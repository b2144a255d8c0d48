namespace com.mivenia.core
{
    /// <summary>
    /// Origin of an image as coded by the picture database (1 to 4).
    /// </summary>
    public enum MiveniaImageSource
    {
        Artwork = 1,
        DigitalImage,
        AnalogPhoto,
        AnalogSlide
    }
}
