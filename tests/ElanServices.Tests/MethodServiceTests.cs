/*
 * Runs the method service inside a started Host against small method files written to temp. Pump
 * times saved through the service are read back by reopening the file, and UseFias follows the
 * opened method and raises UseFiasChanged on each change.
 */
using System.Collections.Generic;
using System.IO;
using DRALAREN.PelsaRa.ElanServices;
using Xunit;

namespace ElanServices.Tests
{
    public unsafe class MethodServiceTests
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty file, which is then filled with key=value lines;
        /// only UseFias varies between callers.
        /// </summary>
        private static string Method(int useFias)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "UseFias=" + useFias, "Replicates=3", "ReplicateTime=1.5", "SampleFlushTime=10", "ReadDelayTime=5", "WashTime=20" });
            return path;
        }

        [Fact]
        public void SetPumpSettingSavesTheTimesIntoTheMethodFile()
        {
            string path = Method(1);
            try
            {
                using (new Host())
                {
                    ServiceLocator.MethodService.SetPumpSetting(path, 35, 15, 45);
                    // The files are closed before the method is opened again, so the checks below
                    // read the method as reopened from its file.
                    Module1.CloseFiles();

                    ServiceLocator.MethodService.OpenMethod(path);
                    CPumpSettings pump = Module1.g_pElanMethodCurrent->PumpSettings;
                    Assert.Equal(35, pump.SampleFlushTime);
                    Assert.Equal(15, pump.ReadDelayTime);
                    Assert.Equal(45, pump.WashTime);
                    // Replicates kept its written value of 3, so saving the pump times left the
                    // other keys alone.
                    Assert.Equal(3, Module1.g_pElanMethodCurrent->Replicates);
                    Assert.True(ServiceLocator.MethodService.UseFias);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void UseFiasFollowsTheCurrentMethodAndItsChangeReachesSubscribers()
        {
            string fias = Method(1), other = Method(2);
            try
            {
                using (new Host())
                {
                    List<bool> seen = new List<bool>();
                    ServiceLocator.MethodService.UseFiasChanged += (s, e) =>
                    {
                        Assert.Same(ServiceLocator.MethodService, s);
                        seen.Add(((IMethodService)s).UseFias);
                    };
                    // No method is open yet, so UseFias starts out false.
                    Assert.False(ServiceLocator.MethodService.UseFias);

                    ServiceLocator.MethodService.OpenMethod(fias);
                    ServiceLocator.MethodService.OpenMethod(other);
                    // UseFias=2 opens as false, so only the value 1 turns it on; one event fires
                    // per change, true and then false.
                    Assert.Equal(new[] { true, false }, seen);
                }
            }
            finally
            {
                File.Delete(fias);
                File.Delete(other);
            }
        }
    }
}
