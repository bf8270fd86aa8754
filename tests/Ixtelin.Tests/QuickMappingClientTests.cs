using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Contract.DefaultMappingsLib;
using Contract.MappingsLib;
using Ixtelin.MayaMiniAnalog.UI;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonModels.QuickMapping;
using Ixtelin.Synapse3.Model;
using Newtonsoft.Json;
using Xunit;

namespace Ixtelin.Tests
{
    /// <summary>
    /// The quick-mapping job (WASD/QE) through QuickMappingClient, joined as MainControl joins
    /// it: the key list read from QuickMappingList.json, the service's mapping client, as many
    /// actuation panels as MainControl has (2), and the device's default mappings. Each test
    /// starts from the device's defaults.
    /// </summary>
    public class QuickMappingClientTests
    {
        private const int PanelCount = 2;

        private readonly MappingClient mappingClient = new MappingClient();
        private readonly QuickMapping quickMapping;
        private readonly DefaultMappings defaults;

        public QuickMappingClientTests()
        {
            // MainControl.GetWASDMappingList reads the same file next to the part's assembly.
            quickMapping = JsonConvert.DeserializeObject<QuickMapping>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "QuickMappingList.json")));
            defaults = new DefaultMappingClient().GetByDeviceHandle(0).Result;
            mappingClient.Set(new Mappings { MappingList = defaults.MappingList });
        }

        private QuickMappingClient NewClient(bool isDualMode)
        {
            var client = new QuickMappingClient(quickMapping, new MappingClient(), PanelCount, defaults);
            // MainControl answers with the selected profile's dual mode.
            client.OnWasdMappingStarted += () => isDualMode;
            return client;
        }

        /// <summary>The key's entry on one layer, as the device now holds it.</summary>
        private Mapping OnDevice(ButtonModel key, bool isHyperShift = false)
        {
            return mappingClient.GetByDeviceHandle(0).MappingList
                                .Single(m => m.HIDInput == Convert.ToInt32(key.HID) && m.PageInput == Convert.ToInt32(key.PageID) && m.IsHyperShift == isHyperShift);
        }

        private static void AssertAnalog(Mapping mapping, ButtonModel key, bool isHyperShift)
        {
            Assert.Equal(isHyperShift, mapping.IsHyperShift);
            var level = Assert.Single(mapping.ActuationMappingList);
            Assert.Equal(1u, level.Level);
            Assert.Equal(isHyperShift, level.IsHyperShift);
            Assert.False(level.IsDefault);
            Assert.Equal(MappingGroup.AnalogMode, level.MappingGroup);
            Assert.True(level.ControllerGroup.AnalogMode.IsAnalog);
            Assert.Equal(Enum.Parse<ControllerAssignment>(key.AssignmentValue), level.ControllerGroup.ControllerAssignment);
        }

        private static void AssertDefault(Mapping mapping, bool isHyperShift)
        {
            Assert.Equal(isHyperShift, mapping.IsHyperShift);
            var level = Assert.Single(mapping.ActuationMappingList);
            Assert.Equal(1u, level.Level);
            Assert.True(level.IsDefault);
            Assert.Equal(MappingGroup.Key, level.MappingGroup);
        }

        [Fact]
        public async Task MapsWasdToAnalogThenRestoresTheDefaults()
        {
            var client = NewClient(false);
            var wasdMappingChanged = new List<bool>();
            var isWasdMapped = new List<bool>();
            var isQeMapped = new List<bool>();
            client.OnWasdMappingChanged += wasdMappingChanged.Add;
            client.OnIsWasdMappingChanged += isWasdMapped.Add;
            client.OnIsQeMappingChanged += isQeMapped.Add;

            Assert.True(await client.MapWasd(false));

            Assert.Equal(new[] { true }, wasdMappingChanged);
            foreach (var key in quickMapping.WasdList)
            {
                AssertAnalog(OnDevice(key), key, false);
                Assert.Equal(new[] { (0, 0), (87, 86), (177, 176), (255, 255) }, OnDevice(key).ActuationMappingList[0].ControllerGroup.AnalogSensitivityList.Select(p => (p.x, p.y)));
                // The key keeps its actuation points, and its hypershift layer its default.
                Assert.Equal(new uint[] { 1, 2 }, OnDevice(key).KeyInputAnalog.Actuations.Select(a => a.Level));
                AssertDefault(OnDevice(key, true), true);
            }
            // MainControl shows what the device now holds: WASD mapped, QE not.
            client.SetQuickMapping(mappingClient.GetByDeviceHandle(0));
            Assert.Equal(new[] { true }, isWasdMapped);
            Assert.Equal(new[] { false }, isQeMapped);

            Assert.True(await client.MapWasd(true));

            Assert.Equal(new[] { true, true }, wasdMappingChanged);
            Assert.All(quickMapping.WasdList, key => AssertDefault(OnDevice(key), false));
            client.SetQuickMapping(mappingClient.GetByDeviceHandle(0));
            Assert.Equal(new[] { true, false }, isWasdMapped);
        }

        [Fact]
        public async Task LeavesAKeyAloneThatNoLongerHoldsThisClientsMapping()
        {
            var client = NewClient(false);
            var keyW = quickMapping.WasdList.First(k => k.ButtonKey == "Key_W");
            await client.MapWasd(false);
            // The user then saved a mouse function on W.
            var mouseOnW = OnDevice(keyW);
            mouseOnW.ActuationMappingList[0].MappingGroup = MappingGroup.Mouse;
            mappingClient.Set(new Mappings { MappingList = { mouseOnW } });

            await client.MapWasd(true);

            // W keeps what the device holds; the other keys get their defaults.
            var levelW = Assert.Single(OnDevice(keyW).ActuationMappingList);
            Assert.Equal(MappingGroup.Mouse, levelW.MappingGroup);
            Assert.Equal(1u, levelW.Level);
            Assert.All(quickMapping.WasdList.Where(k => k != keyW), key => AssertDefault(OnDevice(key), false));
        }

        [Fact]
        public void ShowsWasdUnmappedWhenAKeyHoldsNoActuation()
        {
            var client = NewClient(false);
            var isWasdMapped = new List<bool>();
            client.OnIsWasdMappingChanged += isWasdMapped.Add;
            var emptyW = OnDevice(quickMapping.WasdList.First(k => k.ButtonKey == "Key_W"));
            emptyW.ActuationMappingList.Clear();
            mappingClient.Set(new Mappings { MappingList = { emptyW } });

            client.SetQuickMapping(mappingClient.GetByDeviceHandle(0));

            Assert.Equal(new[] { false }, isWasdMapped);
        }

        [Fact]
        public async Task MapsAndUnmapsWasdOnTheHypershiftLayerInDualMode()
        {
            var client = NewClient(true);
            var isWasdMapped = new List<bool>();
            client.OnIsWasdMappingChanged += isWasdMapped.Add;

            Assert.True(await client.MapWasd(false));

            foreach (var key in quickMapping.WasdList)
            {
                AssertAnalog(OnDevice(key, true), key, true);
                // The base layer is left as it was.
                AssertDefault(OnDevice(key), false);
            }
            client.SetQuickMapping(mappingClient.GetByDeviceHandle(0));
            Assert.Equal(new[] { true }, isWasdMapped);

            Assert.True(await client.MapWasd(true));

            Assert.All(quickMapping.WasdList, key => AssertDefault(OnDevice(key, true), true));
            client.SetQuickMapping(mappingClient.GetByDeviceHandle(0));
            Assert.Equal(new[] { true, false }, isWasdMapped);
        }

        [Fact]
        public async Task MapsQeToTheTriggers()
        {
            var client = NewClient(false);
            var isQeMapped = new List<bool>();
            client.OnIsQeMappingChanged += isQeMapped.Add;

            Assert.True(await client.MapQe(false));

            var keyQ = quickMapping.QeList.Single(k => k.ButtonKey == "Key_Q");
            var keyE = quickMapping.QeList.Single(k => k.ButtonKey == "Key_E");
            AssertAnalog(OnDevice(keyQ), keyQ, false);
            AssertAnalog(OnDevice(keyE), keyE, false);
            client.SetQuickMapping(mappingClient.GetByDeviceHandle(0));
            Assert.Equal(new[] { true }, isQeMapped);
        }
    }
}
