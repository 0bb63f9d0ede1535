/*
 * Shows the validation problems of CAN FD settings as a tree, with each violated rule as a warning
 * node and its resolution as an information child. Assigning Settings subscribes to change events
 * on the settings, on their timing object and on its standard and fast bit timings. Any such
 * change makes the validator run again and the tree rebuild. When the timing object replaces a bit
 * timing, the subscription moves to the new instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Validation;
using Belrilor.Can.Properties;
using Belrilor.Can.Validation;

namespace Belrilor.Can.Controls
{
	public class CanFdSettingsValidationControl : TreeView
	{
		/// <summary>
		/// Values match the order in which CreateImageList adds images; UpdateNodes passes the same
		/// positions as the literals 0 and 1.
		/// </summary>
		private enum ImageListIndex
		{
			Warning = 0,
			Information = 1
		}

		/// <summary>
		/// The bit-timing instances currently subscribed, kept so they can still be unsubscribed
		/// after the timing object has already switched to new ones.
		/// </summary>
		private ICanBitTiming canBitTimingStandard;
		private ICanBitTiming canBitTimingFast;
		private ICanFdSettings settings;
		private ICanFdSettingsValidator validator;

		public ICanFdSettings Settings
		{
			get { return settings; }
			set
			{
				// Skipping the same instance keeps handlers from being attached twice.
				if (ReferenceEquals(settings, value))
				{
					return;
				}

				// Handlers on the old settings are removed before the new ones get theirs, so
				// events from the old object stop updating this control.
				UpdatePropertyChangedRegistration(settings, false);
				settings = value;
				UpdatePropertyChangedRegistration(settings, true);

				UpdateNodes();
			}			
		}

		public ICanFdSettingsValidator Validator
		{
			get { return validator; }
			set
			{
				validator = value;
			}
		}

		public CanFdSettingsValidationControl()
		{
			// A validator replaced later through Validator takes effect only at the next change
			// event or Settings assignment.
			Validator = new CanFdSettingsValidator(new CanFdSettingsRulesProvider());

			CreateImageList();
		}

		private void CreateImageList()
		{
			ImageList images = new ImageList();
			// The order of these two Add calls gives warning image index 0 and information image
			// index 1.
			images.Images.Add(Resources.StatusWarning_16x);
			images.Images.Add(Resources.StatusInformation_16x);

			ImageList = images;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				UpdatePropertyChangedRegistration(Settings, false);
			}

			base.Dispose(disposing);
		}

		private void UpdatePropertyChangedRegistration(ICanFdSettings settings, bool register)
		{
			if (settings == null)
			{
				return;
			}

			if (register)
			{
				settings.PropertyChanged += ControlValueChanged;
				settings.Timing.PropertyChanged += TimingChanged;
				UpdateNominalTimingRegistration(settings.Timing.StandardTiming, true);
				UpdateFastTimingRegistration(settings.Timing.FastTiming, true);
			}
			else
			{
				// Teardown runs in the reverse order of registration.
				UpdateFastTimingRegistration(settings.Timing.FastTiming, false);
				UpdateNominalTimingRegistration(settings.Timing.StandardTiming, false);
				settings.Timing.PropertyChanged -= TimingChanged;
				settings.PropertyChanged -= ControlValueChanged;
			}
		}

		private void UpdateNominalTimingRegistration(ICanBitTiming canBitTiming, bool register)
		{
			if (canBitTiming == null)
			{
				return;
			}

			if (register)
			{
				// Releasing the previously tracked instance first means only one standard timing
				// stays subscribed at a time.
				UpdateNominalTimingRegistration(this.canBitTimingStandard, false);

				this.canBitTimingStandard = canBitTiming;
				this.canBitTimingStandard.PropertyChanged += ControlValueChanged;
			}
			else if (this.canBitTimingStandard != null)
			{
				this.canBitTimingStandard.PropertyChanged -= ControlValueChanged;
				this.canBitTimingStandard = null;
			}
		}

		private void UpdateFastTimingRegistration(ICanBitTiming canBitTiming, bool register)
		{
			if (canBitTiming == null)
			{
				return;
			}

			if (register)
			{
				UpdateFastTimingRegistration(this.canBitTimingFast, false);

				this.canBitTimingFast = canBitTiming;
				this.canBitTimingFast.PropertyChanged += ControlValueChanged;
			}
			else if (this.canBitTimingFast != null)
			{
				this.canBitTimingFast.PropertyChanged -= ControlValueChanged;
				this.canBitTimingFast = null;
			}
		}

		private void UpdateNodes()
		{
			Nodes.Clear();

			IList<CanFdRuleViolation> violations = Validator.Validate(Settings);

			if (violations.Any())
			{
				foreach (CanFdRuleViolation violation in violations)
				{
					// The rule text uses the warning image, and the resolution beneath it uses the
					// information image.
					TreeNode node = new TreeNode(violation.ViolatedRule, 0, 0);

					TreeNode description = new TreeNode(violation.Resolution, 1, 1);
					node.Nodes.Add(description);

					Nodes.Add(node);
				}
			}

			// Expanding every node shows each resolution without a click.
			ExpandAll();
		}

		private void ControlValueChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateNodes();
		}

		private void TimingChanged(object sender, PropertyChangedEventArgs e)
		{
			bool resetValues;
			resetValues = false;

			string nameOfChangedProperty = e.PropertyName;

			switch (nameOfChangedProperty)
			{
				// Property names are matched as literal strings; a swapped timing instance is
				// unsubscribed explicitly here, because a null replacement would make the register
				// call return early.
				case "StandardTiming":
					UpdateNominalTimingRegistration(this.canBitTimingStandard, false);
					UpdateNominalTimingRegistration(Settings?.Timing.StandardTiming, true);
					break;
				case "FastTiming":
					UpdateFastTimingRegistration(this.canBitTimingFast, false);
					UpdateFastTimingRegistration(Settings?.Timing.FastTiming, true);
					break;
				case "AutoDetectEnabled":
					// With auto-detect on and autobaud timings present, the list is cleared and
					// left empty, and the early return below skips the rebuild.
					if (Settings.Timing.AutoDetectEnabled && Settings.AutobaudTimings.Any())
					{
						Nodes.Clear();
						resetValues = true;
					}
					break;
			}

			if (resetValues)
			{
				return;
			}

			UpdateNodes();
		}
	}
}
