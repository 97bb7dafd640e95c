using System;
using System.IO;
using Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ERP.Tests
{
    /// <summary>Each test gets a phone with a fresh data folder.</summary>
    public abstract class PhoneTest
    {
        protected PhoneTest()
        {
            Phone.Reset(typeof(MyStatic_Class).Assembly, Path.Combine(Path.GetTempPath(), "erp-tests", Guid.NewGuid().ToString("N")));
        }

        protected static string Do(string command) => Phone.Do(command);
    }
}
