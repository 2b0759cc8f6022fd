using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

public class StartupTests
{
    [Fact]
    public void UpdateServerVersionComesBackAndAStoppedServerGivesNothing()
    {
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add(ConfigurationManager.AppSettings["UpdateServer"]);
            server.Start();
            server.BeginGetContext(result =>
            {
                HttpListenerContext context = server.EndGetContext(result);
                byte[] body = Encoding.ASCII.GetBytes(context.Request.Url.AbsolutePath == "/1" ? " 2.5.0.0\n" : "wrong id");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);

            Assert.Equal("2.5.0.0", ResourceExtractor.GetNewestVersion(1));
            server.Stop();
        }
        Assert.Equal(string.Empty, ResourceExtractor.GetNewestVersion(1));
    }

    [Fact]
    public void StartupConfigFileIsWrittenWhereEnsureStartupFileLooks()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);

        ResourceExtractor.WriteStartupFile(AppStrings.Edition.Standard, folder);

        Assert.True(File.Exists(folder + "\\normal_TaskTimeEstimator.config"));
        Assert.ThrowsAny<IOException>(() => ResourceExtractor.WriteStartupFile(AppStrings.Edition.Standard, Path.Combine(folder, "missing", "folder")));
    }
}
