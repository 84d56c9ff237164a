// Stand-in for the Google Mobile Ads plugin's AdRequest: a builder that keeps what the game asks for.
namespace GoogleMobileAds.Api
{
    using System.Collections.Generic;

    /// <summary>
    /// What an ad is requested with: test devices, keywords and extras.
    /// </summary>
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        private readonly List<string> parts;

        private AdRequest(List<string> parts)
        {
            this.parts = parts;
        }

        public override string ToString()
        {
            return string.Join(", ", parts);
        }

        public class Builder
        {
            private readonly List<string> parts = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                parts.Add("test device " + deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                parts.Add("keyword " + keyword);
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                parts.Add(key + "=" + value);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(parts);
            }
        }
    }
}
