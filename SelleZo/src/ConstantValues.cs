/*
 * Holds two shared integer constants for use elsewhere in the program.
 */
namespace SelleZo
{
    public static class ConstantValues
    {
        public const int MaxDeviceCount = 1;

        public const int COMWait = 5000;
    }
}
