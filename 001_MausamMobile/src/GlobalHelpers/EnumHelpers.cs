/*
 * Groups three small enums with explicit values: a build target, an error code and a tab index.
 */
namespace Mausam.Mobile.GlobalHelpers
{
    public class EnumHelpers
    {
        public enum BuildTpes
        {
            Development = 0,
            Production = 1
        }

        public enum ErrorCodes
        {
            None = 0,
            NoNetwork = 1,
            Other = 2
        }

        public enum TabNames
        {
            ManageCities = 0,
            Warnings = 1
        }
    }
}
