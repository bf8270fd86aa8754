using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Contract.DefaultMappingsLib;
using Contract.MappingsLib;
using Ixtelin.MayaMiniAnalog.UI;
using Ixtelin.Synapse3.CommonModels.QuickMapping;
using Ixtelin.Synapse3.Model;
using Newtonsoft.Json;
using Xunit;

namespace Ixtelin.Tests
{
    /// <summary>
    /// The quick-mapping job (WASD/QE) through QuickMappingClient, joined as MainControl joins
    /// it: the key list read from QuickMappingList.json, one mapping client, as many actuation
    /// panels as MainControl has (2), and the device's default mappings.
    /// </summary>
    public class QuickMappingClientTests
    {
        private const int PanelCount = 2;
        private const ushort KeyboardPage = 7;

        private static QuickMapping LoadQuickMappingList()
        {
            // MainControl.GetWASDMappingList reads the same file next to the part's assembly.
            var filePath = Path.Combine(AppContext.BaseDirectory, "QuickMappingList.json");
            return JsonConvert.DeserializeObject<QuickMapping>(File.ReadAllText(filePath));
        }

        /// <summary>A key as the device holds it on one layer: two actuation levels, each with the given group.</summary>
        private static Mapping DeviceKey(ButtonModel key, MappingGroup group, bool isHyperShift = false)
        {
            var keyInput = new KeyInput { HID_Id = Convert.ToUInt16(key.HID), HID_Page = Convert.ToUInt16(key.PageID) };
            return new Mapping
            {
                KeyInputAnalog = keyInput,
                MappingGroup = group,
                IsDefault = true,
                IsHyperShift = isHyperShift,
                ActuationMappingList = new List<Mapping>
                {
                    new Mapping { KeyInputAnalog = keyInput, MappingGroup = group, Level = 1, IsDefault = true, IsHyperShift = isHyperShift },
                    new Mapping { KeyInputAnalog = keyInput, MappingGroup = group, Level = 2, IsDefault = true, IsHyperShift = isHyperShift }
                }
            };
        }

        private static DefaultMappings Defaults(IEnumerable<ButtonModel> keys)
        {
            return new DefaultMappings { MappingList = keys.Select(k => DeviceKey(k, MappingGroup.Key)).ToList() };
        }

        private static ControllerAssignment AssignmentOf(ButtonModel key)
        {
            return (ControllerAssignment)Enum.Parse(typeof(ControllerAssignment), key.AssignmentValue);
        }

        private static Mapping SentFor(FakeMappingClient client, ButtonModel key)
        {
            return client.SetCalls.Select(c => c.MappingList.Single())
                         .Last(m => m.KeyInputAnalog.HID_Id == Convert.ToUInt16(key.HID));
        }

        [Fact]
        public async Task MapsWasdToAnalogThenRestoresTheDefaults()
        {
            var quickMapping = LoadQuickMappingList();
            var wasd = quickMapping.WasdList;
            var mappingClient = new FakeMappingClient
            {
                DeviceMappings = new Mappings { MappingList = quickMapping.WasdList.Concat(quickMapping.QeList).Select(k => DeviceKey(k, MappingGroup.Key)).ToList() }
            };
            var defaults = Defaults(quickMapping.WasdList.Concat(quickMapping.QeList));
            var client = new QuickMappingClient(quickMapping, mappingClient, PanelCount, defaults);
            var wasdMappingChanged = new List<bool>();
            var isWasdMapped = new List<bool>();
            var isQeMapped = new List<bool>();
            client.OnWasdMappingChanged += wasdMappingChanged.Add;
            client.OnIsWasdMappingChanged += isWasdMapped.Add;
            client.OnIsQeMappingChanged += isQeMapped.Add;
            // MainControl answers with the selected profile's dual mode: off here.
            client.OnWasdMappingStarted += () => false;

            // Map: one Set per WASD key, each holding the key with its analog level.
            Assert.True(await client.MapWasd(false));

            Assert.Equal(4, mappingClient.SetCalls.Count);
            Assert.Equal(new[] { true }, wasdMappingChanged);
            foreach (var key in wasd)
            {
                var sent = SentFor(mappingClient, key);
                Assert.Equal(InputType.KEY, sent.InputType);
                Assert.False(sent.IsHyperShift);
                var level = Assert.Single(sent.ActuationMappingList);
                Assert.Equal(1u, level.Level);
                Assert.Equal(MappingGroup.AnalogMode, level.MappingGroup);
                Assert.False(level.IsDefault);
                Assert.True(level.ControllerGroup.AnalogMode.IsAnalog);
                Assert.Equal(AssignmentOf(key), level.ControllerGroup.ControllerAssignment);
                Assert.Equal(AnalogSensitivityType.DEFAULT, level.ControllerGroup.AnalogSensitivityType);
                Assert.Equal(new[] { (0, 0), (87, 86), (177, 176), (255, 255) }, level.ControllerGroup.AnalogSensitivityList.Select(p => (p.x, p.y)));
            }
            // The device's own mappings are copied, not changed.
            Assert.All(mappingClient.DeviceMappings.MappingList, m => Assert.Equal(MappingGroup.Key, m.ActuationMappingList[0].MappingGroup));

            // The device now holds what was sent: the screen shows WASD mapped, QE not.
            var mappedOnDevice = new Mappings
            {
                MappingList = wasd.Select(k => SentFor(mappingClient, k))
                                  .Concat(quickMapping.QeList.Select(k => DeviceKey(k, MappingGroup.Key))).ToList()
            };
            client.SetQuickMapping(mappedOnDevice);
            Assert.Equal(new[] { true }, isWasdMapped);
            Assert.Equal(new[] { false }, isQeMapped);

            // Unmap: every key still holding this client's analog mapping gets its default back.
            mappingClient.DeviceMappings = mappedOnDevice;
            mappingClient.SetCalls.Clear();
            Assert.True(await client.MapWasd(true));

            Assert.Equal(4, mappingClient.SetCalls.Count);
            Assert.Equal(new[] { true, true }, wasdMappingChanged);
            foreach (var key in wasd)
            {
                var level = Assert.Single(SentFor(mappingClient, key).ActuationMappingList);
                Assert.Equal(MappingGroup.Key, level.MappingGroup);
                Assert.True(level.IsDefault);
                Assert.Equal(1u, level.Level);
                // A copy: the shared defaults are left as they were.
                Assert.DoesNotContain(defaults.MappingList, d => d.ActuationMappingList.Contains(level));
            }

            var unmappedOnDevice = new Mappings { MappingList = wasd.Select(k => SentFor(mappingClient, k)).ToList() };
            client.SetQuickMapping(unmappedOnDevice);
            Assert.Equal(new[] { true, false }, isWasdMapped);
        }

        [Fact]
        public async Task LeavesAKeyAloneThatNoLongerHoldsThisClientsMapping()
        {
            var quickMapping = LoadQuickMappingList();
            var wasd = quickMapping.WasdList;
            var keyW = wasd.First(k => k.ButtonKey == "Key_W");
            var defaults = Defaults(wasd);
            var mappingClient = new FakeMappingClient
            {
                DeviceMappings = new Mappings { MappingList = wasd.Select(k => DeviceKey(k, MappingGroup.Key)).ToList() }
            };
            var client = new QuickMappingClient(quickMapping, mappingClient, PanelCount, defaults);
            client.OnWasdMappingStarted += () => false;

            // All four keys mapped by this client ...
            await client.MapWasd(false);
            var onDevice = wasd.Select(k => SentFor(mappingClient, k)).ToList();
            // ... then the user put a mouse function on W.
            var mouseOnW = DeviceKey(keyW, MappingGroup.Mouse);
            onDevice[onDevice.FindIndex(m => m.KeyInputAnalog.HID_Id == mouseOnW.KeyInputAnalog.HID_Id)] = mouseOnW;
            mappingClient.DeviceMappings = new Mappings { MappingList = onDevice };
            mappingClient.SetCalls.Clear();

            await client.MapWasd(true);

            // W keeps what the device holds (copied from its first level), not the default.
            var levelW = Assert.Single(SentFor(mappingClient, keyW).ActuationMappingList);
            Assert.Equal(MappingGroup.Mouse, levelW.MappingGroup);
            Assert.Equal(1u, levelW.Level);
            Assert.NotSame(mouseOnW.ActuationMappingList[0], levelW);
            // The other keys still get their defaults.
            foreach (var key in wasd.Where(k => k != keyW))
            {
                var level = Assert.Single(SentFor(mappingClient, key).ActuationMappingList);
                Assert.Equal(MappingGroup.Key, level.MappingGroup);
                Assert.True(level.IsDefault);
            }
        }

        [Fact]
        public async Task MapsAndUnmapsWasdOnTheHypershiftLayerInDualMode()
        {
            var quickMapping = LoadQuickMappingList();
            var wasd = quickMapping.WasdList;
            // Each key holds a normal-layer entry and, after it, a hypershift entry with a mouse function.
            var normalLayer = wasd.Select(k => DeviceKey(k, MappingGroup.Key)).ToList();
            var mappingClient = new FakeMappingClient
            {
                DeviceMappings = new Mappings { MappingList = normalLayer.Concat(wasd.Select(k => DeviceKey(k, MappingGroup.Mouse, true))).ToList() }
            };
            var client = new QuickMappingClient(quickMapping, mappingClient, PanelCount, Defaults(wasd));
            var isWasdMapped = new List<bool>();
            client.OnIsWasdMappingChanged += isWasdMapped.Add;
            // MainControl answers with the selected profile's dual mode: on here.
            client.OnWasdMappingStarted += () => true;

            Assert.True(await client.MapWasd(false));

            Assert.Equal(4, mappingClient.SetCalls.Count);
            foreach (var key in wasd)
            {
                var sent = SentFor(mappingClient, key);
                // Built on the key's hypershift entry and sent for the hypershift layer.
                Assert.Equal(MappingGroup.Mouse, sent.MappingGroup);
                Assert.True(sent.IsHyperShift);
                var level = Assert.Single(sent.ActuationMappingList);
                Assert.True(level.IsHyperShift);
                Assert.Equal(MappingGroup.AnalogMode, level.MappingGroup);
                Assert.Equal(AssignmentOf(key), level.ControllerGroup.ControllerAssignment);
            }

            // Only the hypershift layer counts: mapped there, while the normal layer holds no analog mapping.
            var mappedOnDevice = new Mappings { MappingList = normalLayer.Concat(wasd.Select(k => SentFor(mappingClient, k))).ToList() };
            client.SetQuickMapping(mappedOnDevice);
            Assert.Equal(new[] { true }, isWasdMapped);

            // Unmap: the hypershift layer gets the defaults back.
            mappingClient.DeviceMappings = mappedOnDevice;
            mappingClient.SetCalls.Clear();
            Assert.True(await client.MapWasd(true));

            foreach (var key in wasd)
            {
                var sent = SentFor(mappingClient, key);
                Assert.True(sent.IsHyperShift);
                var level = Assert.Single(sent.ActuationMappingList);
                Assert.True(level.IsDefault);
                Assert.True(level.IsHyperShift);
                Assert.Equal(1u, level.Level);
            }
        }

        [Fact]
        public async Task MapsQeToTheTriggers()
        {
            var quickMapping = LoadQuickMappingList();
            var qe = quickMapping.QeList;
            var mappingClient = new FakeMappingClient
            {
                DeviceMappings = new Mappings { MappingList = qe.Select(k => DeviceKey(k, MappingGroup.Key)).ToList() }
            };
            var client = new QuickMappingClient(quickMapping, mappingClient, PanelCount, Defaults(qe));
            var isQeMapped = new List<bool>();
            client.OnIsQeMappingChanged += isQeMapped.Add;
            client.OnWasdMappingStarted += () => false;

            Assert.True(await client.MapQe(false));

            Assert.Equal(2, mappingClient.SetCalls.Count);
            var levelQ = Assert.Single(SentFor(mappingClient, qe.Single(k => k.ButtonKey == "Key_Q")).ActuationMappingList);
            var levelE = Assert.Single(SentFor(mappingClient, qe.Single(k => k.ButtonKey == "Key_E")).ActuationMappingList);
            Assert.Equal(ControllerAssignment.LeftTrigger, levelQ.ControllerGroup.ControllerAssignment);
            Assert.Equal(ControllerAssignment.RightTrigger, levelE.ControllerGroup.ControllerAssignment);
            Assert.All(new[] { levelQ, levelE }, level => Assert.Equal(MappingGroup.AnalogMode, level.MappingGroup));

            client.SetQuickMapping(new Mappings { MappingList = qe.Select(k => SentFor(mappingClient, k)).ToList() });
            Assert.Equal(new[] { true }, isQeMapped);
        }
    }
}
