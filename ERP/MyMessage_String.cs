/*
 * Fixed English texts shown while a report loads and when no network exists.
 */
namespace ERP
{
    public static class MyMessage_String
    {
        public const string loading_report = "Loading report...";
        public const string no_internet_conn = "No internet connection. Please check your network.";
    }
}
