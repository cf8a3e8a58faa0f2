/*
 * Tests cover session lifetime and the service and resource tree. They check attaching a second
 * driver to an existing instance until it closes, and module values persisting between sessions.
 * They also check comma-separated resource lists whose first entry is primary, key-value storage
 * at service and resource level, and refusal of empty names, unknown resources and unknown keys.
 */
using System;
using System.IO;
using System.Linq;
using Keysight.ApiCoreLibraries.Exceptions;
using Xunit;

namespace Keysight.KtM9353AEx.Tests
{
    public class SessionTests
    {
        [Fact]
        public void AttachSharesTheSessionUntilItCloses()
        {
            var driver = new KtM9353AEx("Session-Attach", true, true, "Simulate=true");
            // The second driver attaches through Instance, and a value it sets is visible through
            // the first.
            var attached = new KtM9353AEx(driver.Instance);
            attached.Service.PrimaryResource.SetValue("Shared", "yes");

            Assert.Equal("yes", driver.Service.PrimaryResource.GetValue("Shared"));
            Assert.Equal(driver.Instance, attached.Instance);

            driver.Close();
            // After Close, the old instance can no longer be attached to.
            Assert.Throws<KapiException>(() => new KtM9353AEx(driver.Instance));
        }

        [Fact]
        public void ModuleKeepsItsStateAcrossSessionsUntilReset()
        {
            // A session opened with the third argument false still reads this value, but
            // Modules.Open on the same name does not.
            new KtM9353AEx("Session-Keep", false, true).Service.PrimaryResource.SetValue("Kept", "1");

            Assert.Equal("1", new KtM9353AEx("Session-Keep", false, false).Service.PrimaryResource.GetValue("Kept"));
            Assert.Throws<KapiException>(() => Modules.Open("Session-Keep").GetValue("Kept"));
        }

        [Fact]
        public void ServiceListsItsResourcesWithTheFirstAsPrimary()
        {
            // Names are split on commas with the space trimmed. A trailing comma leaves an empty
            // name, which is refused.
            KtM9353AExService service = new KtM9353AEx("Session-A, Session-B", false, true).Service;

            Assert.Equal(new[] { "Session-A", "Session-B" }, service.Resources.Select(resource => resource.Name));
            Assert.Equal(2, service.Resources.Count);
            Assert.Same(service.Resources["Session-A"], service.PrimaryResource);
            Assert.Equal("Session-Only", new KtM9353AEx("Session-Only", false, true).Service.PrimaryResource.Name);

            service.SetValue("Mode", "Test");
            Assert.Equal("Test", service.GetValue("Mode"));
            // The log file path lies under the temporary directory and contains the requested
            // name.
            Assert.StartsWith(Path.GetTempPath(), service.GetLogFile("Engine"));
            Assert.Contains("Engine", service.GetLogFile("Engine"));

            KtM9353AExResource resource = service.Resources["Session-B"];
            // A non-primary resource accepts Initialize, SetValue and Apply, and the value reads
            // back afterwards.
            resource.Initialize();
            resource.SetValue("Gain", "2");
            resource.Apply();
            Assert.Equal("2", resource.GetValue("Gain"));
        }

        [Fact]
        public void RefusesEmptyNamesUnknownResourcesAndUnknownKeys()
        {
            Assert.Throws<KapiException>(() => new KtM9353AEx("", false, true));
            Assert.Throws<KapiException>(() => new KtM9353AEx("Session-C,", false, true));

            KtM9353AExService service = new KtM9353AEx("Session-D", false, true).Service;
            Assert.Throws<KapiException>(() => service.Resources["Session-X"]);
            Assert.Throws<KapiException>(() => service.GetValue("Missing"));
            Assert.Throws<KapiException>(() => service.PrimaryResource.GetValue("Missing"));
        }
    }
}
