namespace Alvario.Modules.Analytics
{
    public class TrackerOptions
    {
        public bool UseGet { get; set; }
        public string ProxyUrl { get; set; }
        public bool LiteralSerialization { get; set; }
    }
}
