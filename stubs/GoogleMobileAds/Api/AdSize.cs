// Stand-in for the Google Mobile Ads plugin's AdSize: only the smart banner the game asks for.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The size of a banner.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("smart banner");

        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
