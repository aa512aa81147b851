// Stand-in for the third-party ftplib FTP client that 016 (PelsaraEthernetCommunication) uses
// and that no package registry serves. Only the members 016 calls are here. The upload is real:
// it goes through System.Net.FtpWebRequest in binary mode.
using System;
using System.IO;
using System.Net;

public class FTP
{
    private const int BlockSize = 4096;

    private string _host;
    private NetworkCredential _credential;
    private FileStream _localFile;
    private Stream _remoteStream;
    private FtpWebRequest _request;

    public void Connect(string host, string user, string pass)
    {
        _host = host;
        _credential = new NetworkCredential(user, pass);
    }

    public void OpenUpload(string localFileName, string remoteFileName)
    {
        if (_host == null)
            throw new InvalidOperationException("Not connected");
        _localFile = File.OpenRead(localFileName);
        _request = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + _host + "/" + Uri.EscapeDataString(remoteFileName)));
        _request.Method = WebRequestMethods.Ftp.UploadFile;
        _request.Credentials = _credential;
        _request.UseBinary = true;
        _request.UsePassive = true;
        _request.Proxy = null;
        _remoteStream = _request.GetRequestStream();
    }

    /// <summary>Sends the next block; returns the bytes sent, 0 when the upload is complete.</summary>
    public long DoUpload()
    {
        if (_localFile == null)
            return 0;
        byte[] buffer = new byte[BlockSize];
        int read = _localFile.Read(buffer, 0, buffer.Length);
        if (read > 0)
        {
            _remoteStream.Write(buffer, 0, read);
            return read;
        }
        CloseUpload();
        return 0;
    }

    public void Disconnect()
    {
        CloseUpload();
        _host = null;
    }

    private void CloseUpload()
    {
        if (_localFile != null)
        {
            _localFile.Dispose();
            _localFile = null;
        }
        if (_remoteStream != null)
        {
            _remoteStream.Dispose();
            _remoteStream = null;
            using (_request.GetResponse()) { }
            _request = null;
        }
    }
}
