using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belrilor.Can;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Controllers;
using Belrilor.Can.Validation;
using Belrilor.Contract;
using Xunit;

namespace Belrilor.Tests
{
    public class CanTests
    {
        /// <summary>
        /// Texts for the resource-bound attributes.
        /// </summary>
        internal static class Texts
        {
            internal static string Caption { get { return "Bitrate"; } }
            internal static int Number { get { return 1; } }
        }

        private static CanBitTimingRaw Raw(ICanControllerProperties controller, bool fast, uint prescaler, ushort tseg1, ushort tseg2, ushort sjw, ushort tdo = 0)
        {
            return new CanBitTimingRaw(controller, fast, prescaler, tseg1, tseg2, sjw, tdo, false);
        }

        private static CanControllerCapabilities Capabilities(bool fd)
        {
            return new CanControllerCapabilities(IfiCan.Instance, false, true, true, true, true, true,
                TimeSpan.FromMilliseconds(100), TimeSpan.FromMilliseconds(1000), TimeSpan.FromMilliseconds(100),
                true, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(1), fd);
        }

        // job 1: generic timing to raw register timing

        [Fact]
        public void ConvertsGenericTimingToRawTimingOfController()
        {
            var converter = new CanBitTimingGenericConverter();

            var standard = converter.ConvertToRaw((ICanBitTimingGeneric)PredefinedCanBitTimings.Instance.Cia500KBit, Sja1000Can.Instance, false);
            Assert.Equal(new object[] { 2u, (ushort)13, (ushort)2, (ushort)1 }, new object[] { standard.Prescaler, standard.TimeSegment1, standard.TimeSegment2, standard.SynchronizationJumpWidth });
            Assert.Equal(500000.0, standard.CalculatedBitsPerSecond);

            // the data phase offset sits at the sample point: prescaler * (time segment 1 + 1)
            var fast = converter.ConvertToRaw((ICanBitTimingGeneric)PredefinedCanBitTimings.Instance.CiaFd2000KBit, IfiCan.Instance, true);
            Assert.Equal(2000000.0, fast.CalculatedBitsPerSecond);
            Assert.Equal(fast.Prescaler * (fast.TimeSegment1 + 1u), fast.TransceiverDelayCompensationOffset);
            Assert.True(fast.TransceiverDelayCompensationOffset > 0);
        }

        [Fact]
        public void ConverterTakesTheNearestBitrateOrNoneAndPrefersPredefinedTimings()
        {
            var converter = new CanBitTimingGenericConverter();

            // no exact split at 16 MHz: the nearest one is built, not a truncated neighbour
            var near = converter.ConvertToRaw(new CanBitTimingGeneric(22000, 14, 2, 1, false), Sja1000Can.Instance, false);
            Assert.InRange(near.CalculatedBitsPerSecond, 21950.0, 22050.0);

            // a sample point before the middle of the bit is refused
            Assert.Null(converter.ConvertToRaw(new CanBitTimingGeneric(500000, 2, 14, 1, false), Sja1000Can.Instance, false));

            var requested = new CanBitTimingGeneric(500000, 14, 2, 1, false, false, "500 kbit/s");
            Assert.Same(PredefinedCanBitTimings.Instance.Cia500KBit, converter.GetPredefinedOrConvert(requested, Sja1000Can.Instance, false, false));
            // the predefined one is not CAN FD compatible: converted to raw when that is required
            Assert.IsAssignableFrom<ICanBitTimingRaw>(converter.GetPredefinedOrConvert(requested, Sja1000Can.Instance, false, true));
        }

        // job 2: BTR0/BTR1 registers

        [Fact]
        public void ConvertsRegisterValuesToAndFromBitTiming()
        {
            var converter = new CanBitrateConverter();

            ICanBitTiming timing;
            Assert.True(converter.TryConvert(CanBitrate.Cia500KBit, out timing));
            Assert.Same(PredefinedCanBitTimings.Instance.Cia500KBit, timing);

            // no predefined rate: the registers are taken as they are
            var odd = new CanBitrate(0xC1, 0xA7);
            Assert.True(converter.TryConvert(odd, out timing));
            var raw = (ICanBitTimingRaw)timing;
            Assert.Equal(new object[] { 4u, (ushort)8, (ushort)3, (ushort)4, BusSampling.Triple }, new object[] { raw.Prescaler, raw.TimeSegment1, raw.TimeSegment2, raw.SynchronizationJumpWidth, raw.Sampling });

            ICanBitrate bitrate;
            Assert.True(converter.TryConvert(timing, out bitrate));
            Assert.Equal(new[] { (byte)0xC1, (byte)0xA7 }, new[] { bitrate.Btr0, bitrate.Btr1 });

            // another controller's timing goes by its rate
            Assert.True(converter.TryConvert(Raw(IfiCan.Instance, false, 2, 63, 16, 16), out bitrate));
            Assert.True(CanBitrate.Cia500KBit.Equals(bitrate));
            Assert.False(converter.TryConvert(Raw(IfiCan.Instance, false, 3, 63, 16, 16), out bitrate));
            // BTR0 holds no odd prescaler: 213333 bit/s comes back as no registers, not those of 320 kbit/s
            Assert.False(converter.TryConvert(Raw(Sja1000Can.Instance, false, 3, 16, 8, 1), out bitrate));
        }

        [Fact]
        public void BitrateRegisterFieldsAndOrder()
        {
            var bitrate = new CanBitrate(0, 0);
            bitrate.BaudRatePrescaler = 8;
            bitrate.TimeSegment1 = 13;
            bitrate.TimeSegment2 = 2;
            bitrate.SynchronizationJumpWidth = 1;
            Assert.True(CanBitrate.Cia125KBit.Equals(bitrate));
            Assert.Equal(125000.0, bitrate.CalculateBitrate(16000000));
            Assert.True(bitrate.IsLowSpeed(16000000));
            Assert.True(CanBitrate.Cia10KBit < CanBitrate.Cia1000KBit);
            Assert.Equal("00:1C", new CanBitrate(0, 0x1C).Name);
        }

        // job 3: fit CAN FD settings to a controller

        [Fact]
        public void PatcherFitsSettingsToControllerCapabilities()
        {
            var patcher = new CanFdSettingsPatcher();
            var settings = new CanFdSettings();
            settings.OperationMode = CanOperationModes.Extended | CanOperationModes.BusOffRecovery;
            settings.BusOffRecoveryTimeout = TimeSpan.FromMilliseconds(5000);
            var autobaud = new CanFdBitTiming { FlexibleDataRateEnabled = true };
            settings.AutobaudTimings.Add(autobaud);

            ICanFdSettings patched;
            patcher.Patch(settings, Capabilities(false), out patched);
            Assert.NotSame(settings, patched);
            Assert.Equal(TimeSpan.FromMilliseconds(1000), patched.BusOffRecoveryTimeout);
            Assert.False(patched.AutobaudTimings[0].FlexibleDataRateEnabled);
            Assert.True(autobaud.FlexibleDataRateEnabled);

            // only the autobaud timing is patched
            settings.BusOffRecoveryTimeout = TimeSpan.FromMilliseconds(1000);
            patcher.Patch(settings, Capabilities(false), out patched);
            Assert.NotSame(settings, patched);
            Assert.False(patched.AutobaudTimings[0].FlexibleDataRateEnabled);

            // nothing to change: the caller's own instance
            ICanFdSettings again;
            patcher.Patch(patched, Capabilities(false), out again);
            Assert.Same(patched, again);

            // with auto detect on, flexible data rate goes off too
            var detect = new CanFdSettings();
            detect.Timing.AutoDetectEnabled = true;
            detect.Timing.AutoDetectTimeout = TimeSpan.FromSeconds(5);
            detect.Timing.FlexibleDataRateEnabled = true;
            patcher.Patch(detect, Capabilities(false), out patched);
            Assert.False(patched.Timing.FlexibleDataRateEnabled);
        }

        [Fact]
        public void PatcherDropsUnsupportedModesAndForeignTimings()
        {
            var patcher = new CanFdSettingsPatcher();
            var settings = new CanFdSettings();
            settings.OperationMode = CanOperationModes.Standard | CanOperationModes.Extended | CanOperationModes.LowSpeed | CanOperationModes.ListenOnly;
            settings.Timing.StandardTiming = Raw(Sja1000Can.Instance, false, 2, 13, 2, 1);

            ICanFdSettings patched;
            patcher.Patch(settings, new CanControllerCapabilities(IfiCan.Instance, false, false, true, false, false, false,
                TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, false, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, true), out patched);

            Assert.Equal(CanOperationModes.Extended, patched.OperationMode);
            Assert.Same(PredefinedCanBitTimings.Instance.Cia125KBit, patched.Timing.StandardTiming);
            Assert.Throws<ArgumentNullException>(() => patcher.Patch(null, Capabilities(true), out patched));
        }

        // job 4: validation

        private static CanFdSettings FdSettings(CanBitTimingRaw standard, CanBitTimingRaw fast)
        {
            var settings = new CanFdSettings();
            settings.Timing.FlexibleDataRateEnabled = true;
            settings.Timing.StandardTiming = standard;
            settings.Timing.FastTiming = fast;
            return settings;
        }

        [Fact]
        public void ValidatorReportsEachViolatedRuleWithItsTexts()
        {
            var validator = new CanFdSettingsValidator(new CanFdSettingsRulesProvider());
            Assert.Equal(4, validator.Rules.Count);

            var good = FdSettings(Raw(IfiCan.Instance, false, 2, 63, 16, 16), Raw(IfiCan.Instance, true, 2, 14, 5, 5, 30));
            Assert.Empty(validator.Validate(good));

            var bad = FdSettings(Raw(IfiCan.Instance, false, 4, 59, 16, 4), Raw(IfiCan.Instance, true, 2, 14, 5, 5, 29));
            var violations = validator.Validate(bad);
            Assert.Equal(4, violations.Count);
            Assert.Equal(4, violations.Select(v => v.ViolatedRule).Distinct().Count());
            Assert.All(violations, v => Assert.False(string.IsNullOrEmpty(v.ViolatedRule) || string.IsNullOrEmpty(v.Resolution) || v.ViolatedRule == v.Resolution));
            Assert.Empty(validator.Validate(null));
        }

        [Fact]
        public void RulesPassWithoutFlexibleDataRateExceptJumpWidth()
        {
            var validator = new CanFdSettingsValidator(new CanFdSettingsRulesProvider());
            var settings = FdSettings(Raw(IfiCan.Instance, false, 4, 59, 16, 15), Raw(IfiCan.Instance, true, 2, 14, 5, 5, 0));
            settings.Timing.FlexibleDataRateEnabled = false;
            Assert.Empty(validator.Validate(settings));

            settings.Timing.StandardTiming.SynchronizationJumpWidth = 14;
            Assert.Single(validator.Validate(settings));
        }

        // job 5: predefined timings

        [Fact]
        public void PredefinedCatalogueHoldsStandardAndFdTimings()
        {
            var timings = PredefinedCanBitTimings.Instance;
            Assert.Equal(14, timings.PredefinedCanTimings.Count);
            Assert.Equal(6, timings.PredefinedCanFdTimings.Count);
            Assert.Equal(87.5, timings.Cia500KBit.SamplePoint);
            Assert.Equal(80.0, timings.CiaFdNominal500KBit.SamplePoint);
            Assert.All(timings.PredefinedCanFdTimings, t => Assert.True(t.IsFastDataTiming));
        }

        [Fact]
        public void SavesAndLoadsUserTimings()
        {
            var timings = PredefinedCanBitTimings.Instance;
            string path = Path.GetTempFileName();
            try
            {
                timings.UserPredefinedCanBitTimings.Add(new CanBitTimingGeneric(83333, 13, 2, 1, false, false, "83.3 kbit/s"));
                timings.UserPredefinedCanFdBitTimings.Add(new CanBitTimingGeneric(3000000, 20, 6, 6, false));
                timings.SaveUserPredefinedBitTimings(path);

                timings.LoadUserPredefinedBitTimings(path + ".none", false);
                Assert.Empty(timings.UserPredefinedCanBitTimings);

                timings.LoadUserPredefinedBitTimings(path, true);
                var standard = timings.UserPredefinedCanBitTimings.Single();
                Assert.Equal(new object[] { "83.3 kbit/s", 83333u, (ushort)13, (ushort)2, (ushort)1, false },
                    new object[] { standard.Name, standard.BitsPerSecond, standard.TimeSegment1, standard.TimeSegment2, standard.SynchronizationJumpWidth, standard.IsCanFdCompatible });
                Assert.Equal(3000000u, timings.UserPredefinedCanFdBitTimings.Single().BitsPerSecond);

                File.WriteAllText(path, "<PredefinedTimings Version=\"2\" />");
                Assert.Throws<FormatException>(() => timings.LoadUserPredefinedBitTimings(path, true));
                File.WriteAllText(path, "<PredefinedTimings Version=\"1\"><CanBitTimings><GenericTiming Name=\"x\" /></CanBitTimings></PredefinedTimings>");
                Assert.Throws<FormatException>(() => timings.LoadPreinstalledBitTimings(path, true));
                Assert.Throws<FileNotFoundException>(() => timings.LoadUserPredefinedBitTimings(path + ".none", true));
            }
            finally
            {
                timings.LoadUserPredefinedBitTimings(path + ".none", false);
                File.Delete(path);
            }
        }

        // job 6: predefined controllers

        [Fact]
        public void PredefinedControllersAndTheirCapabilities()
        {
            ICanControllerDictionary controllers = PredefinedCanControllers.Instance;
            Assert.Equal(new[] { "IFICAN", "MSCAN", "SJA1000" }, controllers.Keys.OrderBy(k => k));
            Assert.Same(Sja1000Can.Instance, controllers["SJA1000"]);
            Assert.Equal(62.5, Sja1000Can.Instance.ClockCycle, 3);
            Assert.Null(MsCan.Instance.FastTimingCapabilities);
            Assert.True(Sja1000Can.Instance.StandardTimingCapabilities.TrippleSamplingSupported);
        }

        // job 7: DLC

        [Fact]
        public void AlignsDataLengthToNextValidDlc()
        {
            var aligner = new CanFdDlcAligner();
            Assert.Equal(new[] { 0, 8, 12, 16, 20, 24, 32, 48, 64 }, new[] { 0, 8, 9, 13, 20, 21, 25, 33, 64 }.Select(aligner.Align));
            Assert.Throws<ArgumentOutOfRangeException>(() => aligner.Align(65));
            Assert.Throws<ArgumentOutOfRangeException>(() => aligner.Align(-1));
        }

        // job 8: settings models

        [Fact]
        public void FdSettingsCopyCompareAndNotify()
        {
            var settings = new CanFdSettings();
            settings.AutobaudTimings.Add(new CanFdBitTiming());
            settings.OperationMode = CanOperationModes.Extended | CanOperationModes.BusOffRecovery;
            var copy = (CanFdSettings)settings.Clone();
            Assert.Equal(settings, copy);
            Assert.NotSame(settings.AutobaudTimings[0], copy.AutobaudTimings[0]);

            copy.BusOffRecoveryTimeout = TimeSpan.FromSeconds(1);
            Assert.NotEqual(settings, copy);
            copy.BusOffRecoveryTimeout = TimeSpan.Zero;
            copy.AutobaudTimings[0].AutoDetectEnabled = true;
            Assert.NotEqual(settings, copy);

            var changed = new List<string>();
            settings.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            settings.OperationMode = CanOperationModes.Extended | CanOperationModes.BusOffRecovery;
            // no frame format left: the other one is taken
            settings.OperationMode = CanOperationModes.None;
            Assert.Equal(CanOperationModes.Standard, settings.OperationMode);
            Assert.Equal(new[] { "OperationMode" }, changed);
            Assert.Throws<ArgumentNullException>(() => settings.Timing = null);
        }

        [Fact]
        public void FdBitTimingCopyAndCompare()
        {
            var timing = new CanFdBitTiming();
            var copy = (CanFdBitTiming)timing.Clone();
            Assert.Equal(timing, copy);
            copy.FastTiming = PredefinedCanBitTimings.Instance.CiaFd4000KBit;
            Assert.Equal(timing, copy);
            copy.FlexibleDataRateEnabled = true;
            timing.FlexibleDataRateEnabled = true;
            Assert.NotEqual(timing, copy);
            Assert.Throws<ArgumentOutOfRangeException>(() => timing.StandardTiming = PredefinedCanBitTimings.Instance.CiaFd4000KBit);
        }

        [Fact]
        public void RawTimingChecksLimitsAndFollowsItsSegments()
        {
            var fast = Raw(IfiCan.Instance, true, 2, 14, 5, 5, 30);
            var changed = new List<string>();
            fast.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            fast.TimeSegment1 = 20;
            Assert.Equal(42, fast.TransceiverDelayCompensationOffset);
            fast.TimeSegment2 = 3;
            Assert.Equal(3, fast.SynchronizationJumpWidth);
            Assert.Contains("TransceiverDelayCompensationOffset", changed);
            Assert.Contains("SynchronizationJumpWidth", changed);

            fast.IsCanFdCompatible = false;
            var copy = (CanBitTimingRaw)fast.Clone();
            Assert.True(fast.Equals(copy));
            Assert.False(copy.IsCanFdCompatible);
            copy.TimeSegment1 = 19;
            Assert.False(fast.Equals(copy));

            Assert.Throws<ArgumentOutOfRangeException>(() => fast.Prescaler = 1);
            Assert.Throws<ArgumentOutOfRangeException>(() => Raw(Sja1000Can.Instance, false, 2, 17, 2, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => fast.Sampling = BusSampling.Triple);
            Assert.Throws<ArgumentNullException>(() => Raw(MsCan.Instance, true, 2, 4, 2, 1));
            var locked = new CanBitTimingRaw(Sja1000Can.Instance, false, 2, 13, 2, 1, 0, true);
            Assert.Same(locked, locked.Clone());
            Assert.Throws<InvalidOperationException>(() => locked.TimeSegment1 = 12);
            Assert.True(locked < new CanBitTimingRaw(Sja1000Can.Instance, false, false));
            Assert.Equal(1000000.0, new CanBitTimingRaw(Sja1000Can.Instance, false, false).CalculatedBitsPerSecond);
        }

        [Fact]
        public void GenericTimingCopyCompareAndLimits()
        {
            var timing = new CanBitTimingGeneric(250000, 14, 2, 2, false);
            var copy = (CanBitTimingGeneric)timing.Clone();
            Assert.NotSame(timing, copy);
            Assert.True(timing.Equals(copy));
            Assert.Equal("250 kbit/s", copy.Name);
            Assert.True(new CanBitTimingGeneric(125000, 13, 2, 1, false) < timing);

            copy.TimeSegment2 = 1;
            Assert.Equal(1, copy.SynchronizationJumpWidth);
            Assert.False(timing.Equals(copy));
            Assert.Throws<ArgumentOutOfRangeException>(() => copy.SynchronizationJumpWidth = 2);
            Assert.Throws<ArgumentOutOfRangeException>(() => copy.BitsPerSecond = 0);
            Assert.Same(PredefinedCanBitTimings.Instance.Cia500KBit, PredefinedCanBitTimings.Instance.Cia500KBit.Clone());
            Assert.Throws<InvalidOperationException>(() => ((CanBitTimingGeneric)PredefinedCanBitTimings.Instance.Cia500KBit).Name = "x");
        }

        [Fact]
        public void SettingsAndCapabilitiesCopyAndCompare()
        {
            var settings = new CanSettings { Bitrate = CanBitrate.Cia500KBit, OperationMode = CanOperationModes.Standard };
            var copy = settings;
            Assert.Equal(settings, copy);
            copy.BusOffRecoveryTimeout = TimeSpan.FromSeconds(1);
            Assert.NotEqual(settings, copy);
            Assert.Equal("500 kbit/s [Standard]", settings.ToString());

            var capabilities = Capabilities(true);
            var clone = (CanControllerCapabilities)capabilities.Clone();
            Assert.True(clone.FlexibleDataRateSupported && clone.ErrorFrameDetectionSupported);
            Assert.Equal(TimeSpan.FromSeconds(10), clone.AutoDetectTimeoutMax);
            string changed = null;
            clone.PropertyChanged += (s, e) => changed = e.PropertyName;
            clone.ListenOnlySupported = false;
            Assert.Equal("ListenOnlySupported", changed);
        }

        // job 9: resource-bound attribute texts

        [Fact]
        public void AttributesReadTheirTextsFromResources()
        {
            Assert.Equal("Bitrate", new NameAttribute(typeof(Texts), "Caption").Name);
            Assert.Equal("Bitrate", new DescriptionAttribute(typeof(Texts), "Caption").Description);
            Assert.Equal("Bitrate", new ResourceBoundDisplayNameAttribute(typeof(Texts), "Caption").DisplayName);
            Assert.Equal("Bitrate", new ResourceBoundCategoryAttribute(typeof(Texts), "Caption").Category);
            Assert.Throws<MissingMemberException>(() => new NameAttribute(typeof(Texts), "Missing"));
            Assert.Throws<InvalidCastException>(() => new DescriptionAttribute(typeof(Texts), "Number"));
            Assert.Throws<ArgumentException>(() => new CanFdValidationRuleAttribute(typeof(Texts), "Caption", ""));
            Assert.Equal("Bitrate", new CanFdValidationRuleAttribute(typeof(Texts), "Caption", "Caption").Resolution);
        }
    }
}
