// Stand-in for the phone's screen and keyboard: loads the app, starts its MainLauncher activity (or the activity
// named by `start ACTIVITY [extras]`), then reads one command a line and prints the screen after each.
using System;
using System.IO;
using Android;

var app = typeof(ERP.MyStatic_Class).Assembly;
Phone.Reset(app, Path.Combine(Path.GetTempPath(), "erp-phone"));
string Run(string command)
{
    try { return Phone.Do(command); }
    catch (Exception ex) { return "error: " + ex.Message + Environment.NewLine + Phone.Screen(); }
}
if (args.Length > 0) Console.Write(Run(string.Join(" ", args)));
else { Phone.Start(Phone.MainLauncher(app)); Console.Write(Phone.Screen()); }
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.Write(Run(line));
}
