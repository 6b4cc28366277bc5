// The shortest host of the queue manager plug-in: it does the host's part (how add-on modules are
// loaded, start, stop) and no more. Stops when a line is entered or standard input closes.
using System;
using System.IO;
using System.Reflection;
using QMgrPlugIn;

VadLoader.LoadAssembly = Assembly.LoadFrom;
var plugin = new VCEHostPlugIn();
var config = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "QMgrPlugIn.config");
if (!plugin.Initialize(config))
    return 1;
Console.WriteLine("Queue manager started; logs in " + Path.Combine(QCfgMgr.AppDataPath, "Data", "Logs") + ". Enter a line to stop.");
Console.ReadLine();
plugin.Stop();
Console.WriteLine("Queue manager stopped.");
return 0;
