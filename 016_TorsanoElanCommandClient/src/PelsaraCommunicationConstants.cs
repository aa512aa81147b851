namespace Torsano.Elan.CommandClient
{
    public class PelsaraCommunicationConstants
    {
        //Pelsara Port number
        public const int PortNumber = 1024;

        //Update Firmware - FTP file name must follow the prefix 'uPDATE '. (Note: white space is just an example separator)
        public const string UpdateFirmware = "uPDATE ";

        //Reset Firmware - FTP file name must follow the prefix 'rESET '. (Note: white space is just an example separator)
        public const string ResetFirmware = "rESET ";
    }
}
