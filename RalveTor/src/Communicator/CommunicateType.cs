/*
 * Names the kinds of link a communicator can use, serial, USB, Ethernet and engineering, numbered
 * 0 to 3.
 */
namespace RalveTor.Communicator
{
    public enum CommunicateType
    {
        Serial = 0,

        USB = 1,

        Ethernet = 2,

        Engineering = 3
    }
}
