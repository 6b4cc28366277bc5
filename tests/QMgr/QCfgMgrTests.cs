using System;
using System.IO;
using QMgrPlugIn;
using Xunit;

namespace Backend.Tests
{
    public class QCfgMgrTests
    {
        [Fact]
        public void ShippedConfigFileGivesDataPathBesideItAndWholeConnectionString()
        {
            QCfgMgr.ConfigFile = Path.Combine(AppContext.BaseDirectory, "QMgrPlugIn.config");

            Assert.Equal(Path.Combine(AppContext.BaseDirectory, "AppData"), QCfgMgr.AppDataPath);
            Assert.Equal("Host=127.0.0.1;Port=5432;Database=qmgr;Username=qmgr;Password=qmgr", QCfgMgr.GetDBConnectionString());
        }
    }
}
