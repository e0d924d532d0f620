/*
 * Moves presentation-transition settings from UI controls into parameter sets and engine actions.
 * The show-page, list, spin and monitor actors follow one pattern. OnPreGetDefault reads the
 * sending control into a field, and OnGetDefault writes that field into the set. OnGetDefault
 * fails when nothing valid was captured, so its result depends on OnPreGetDefault having run first
 * for the same event. The TransitionOptionBaseActor subclasses work another way: in OnRun they
 * build a fresh presentation-item set and run the transition-option action on the current frame.
 * TransitionItem supplies the item ids that every actor writes.
 */
namespace Hpdf.Actor
{
	using System;
	using Talretec.Controls;
	using Talretec.Controls.Widgets;
	using HpdfAppModule;
	using TalretecParameterSetModule;
	using Hpdf.Define;

	/// <summary>
	/// Item ids of the presentation-item parameter set, as ints for SetInt and SetUInt.
	/// </summary>
	static class TransitionItem
	{
		public const int PageIndex = (int)HpdfSetId.HPDFSETID_PRESENTATION_ITEM.HPDFITID_PRESENTATION_ITEM_PAGE_INDEX;
		public const int Type = (int)HpdfSetId.HPDFSETID_PRESENTATION_ITEM.HPDFITID_PRESENTATION_ITEM_TYPE;
		public const int Direction = (int)HpdfSetId.HPDFSETID_PRESENTATION_ITEM.HPDFITID_PRESENTATION_ITEM_DIRECTION;
		public const int Duration = (int)HpdfSetId.HPDFSETID_PRESENTATION_ITEM.HPDFITID_PRESENTATION_ITEM_DURATION;
		public const int Monitor = (int)HpdfSetId.HPDFSETID_PRESENTATION_ITEM.HPDFITID_PRESENTATION_ITEM_MONITOR;
		public const int Color = (int)HpdfSetId.HPDFSETID_PRESENTATION_ITEM.HPDFITID_PRESENTATION_ITEM_COLOR;
	}

	/// <summary>
	/// Adds a starting page index to the default set, and subclasses choose the page. If no frame
	/// is current or the base default fails, it returns false without adding the index.
	/// </summary>
	abstract class ShowPageBaseActor : HpdfActor
	{
		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null || !base.OnGetDefault(ref set))
			{
				return false;
			}

			set.SetInt(TransitionItem.PageIndex, (int)ASC_TYPE.INT32, OnGetStartPageIndex(frame));
			return true;
		}

		/// <summary>
		/// Only called after the frame has been checked for null, so implementations may use it
		/// directly.
		/// </summary>
		protected abstract int OnGetStartPageIndex(HpdfFrame frame);
	}

	class ShowFirstPageActor : ShowPageBaseActor
	{
		protected override int OnGetStartPageIndex(HpdfFrame frame)
		{
			// Always the first page, whatever the frame shows.
			return 0;
		}
	}

	class ShowCurrentPageActor : ShowPageBaseActor
	{
		protected override int OnGetStartPageIndex(HpdfFrame frame)
		{
			// The page the frame's marker proxy reports as current.
			return frame.MarkerProxy.GetCurrentPageIndex();
		}
	}

	/// <summary>The transition lists IDC_Basic, IDC_Active and IDC_Unusual: the chosen item's transition type
	/// (the first type of an item that stands for several, as the option list offers them).</summary>
	class TransitionListActor : HpdfActor
	{
		/// <summary>
		/// The selected index of IDC_Basic maps straight to a position in this array, so its order
		/// must match the list's items: selecting index 2 gives Transition_Push.
		/// </summary>
		static readonly int[] basicTypes =
		{
			HpdfTransitionDef.Transition_None, HpdfTransitionDef.Transition_Wipeout, HpdfTransitionDef.Transition_Push,
			HpdfTransitionDef.Transition_Step, HpdfTransitionDef.Transition_Mosaic, HpdfTransitionDef.Transition_Brush,
			HpdfTransitionDef.Transition_Thread, HpdfTransitionDef.Transition_Cut, HpdfTransitionDef.Transition_Dissolve,
			HpdfTransitionDef.Transition_FadeColor, HpdfTransitionDef.Transition_Hsplit, HpdfTransitionDef.Transition_Appear,
			HpdfTransitionDef.Transition_Iris, HpdfTransitionDef.Transition_ScaleRotate, HpdfTransitionDef.Transition_Pivot,
			HpdfTransitionDef.Transition_Clockwise, HpdfTransitionDef.Transition_Raidar, HpdfTransitionDef.Transition_Wave,
			HpdfTransitionDef.Transition_Scatter, HpdfTransitionDef.Transition_Spray, HpdfTransitionDef.Transition_Ripple,
			HpdfTransitionDef.Transition_Scale, HpdfTransitionDef.Transition_Random
		};

		/// <summary>
		/// Positions of IDC_Active, matched by index in the same way; index 0 gives
		/// Transition_Moveout.
		/// </summary>
		static readonly int[] activeTypes =
		{
			HpdfTransitionDef.Transition_Moveout, HpdfTransitionDef.Transition_Sliden, HpdfTransitionDef.Transition_Flip,
			HpdfTransitionDef.Transition_Helix, HpdfTransitionDef.Transition_TileFlip, HpdfTransitionDef.Transition_CheckerBoard,
			HpdfTransitionDef.Transition_Blinds, HpdfTransitionDef.Transition_Cube, HpdfTransitionDef.Transition_Sphere,
			HpdfTransitionDef.Transition_RevolvingDoor, HpdfTransitionDef.Transition_Open, HpdfTransitionDef.Transition_PageRoll,
			HpdfTransitionDef.Transition_PageFlip, HpdfTransitionDef.Transition_WrinklePaper, HpdfTransitionDef.Transition_Doorway,
			HpdfTransitionDef.Transition_Swap, HpdfTransitionDef.Transition_Reflection, HpdfTransitionDef.Transition_Explosion,
			HpdfTransitionDef.Transition_Golddust, HpdfTransitionDef.Transition_Crash, HpdfTransitionDef.Transition_Demolish,
			HpdfTransitionDef.Transition_Vortex, HpdfTransitionDef.Transition_Gallery
		};

		/// <summary>
		/// Positions of IDC_Unusual, matched by index; any index at or past its 14 entries gives no
		/// type.
		/// </summary>
		static readonly int[] unusualTypes =
		{
			HpdfTransitionDef.Transition_ThemePetal, HpdfTransitionDef.Transition_ThemeBubble, HpdfTransitionDef.Transition_ThemeFallenleaves,
			HpdfTransitionDef.Transition_ThemeSnow, HpdfTransitionDef.Transition_ThemeBirthday, HpdfTransitionDef.Transition_ThemeMusic,
			HpdfTransitionDef.Transition_ThemeArt, HpdfTransitionDef.Transition_ThemeSnowFlake, HpdfTransitionDef.Transition_ThemeSmoke,
			HpdfTransitionDef.Transition_ThemeFlame, HpdfTransitionDef.Transition_Shutter, HpdfTransitionDef.Transition_FilmEffect,
			HpdfTransitionDef.Transition_Curtain, HpdfTransitionDef.Transition_VaultDoor
		};

		/// <summary>
		/// -1 means no valid selection; OnGetDefault then returns false.
		/// </summary>
		private int transitionType = -1;

		protected override void OnPreGetDefault(ref TalretecParameterSet set, RunEventArgs args)
		{
			// Reset first so that a type captured by an earlier event is not reused when the
			// sender is not a list.
			transitionType = -1;
			List list = args.Sender as List;
			if (list == null)
			{
				return;
			}

			int[] types = null;
			// A list with any other id leaves types null, so transitionType stays -1.
			switch (list.Id)
			{
				case "IDC_Basic":
					types = basicTypes;
					break;
				case "IDC_Active":
					types = activeTypes;
					break;
				case "IDC_Unusual":
					types = unusualTypes;
					break;
			}
			// Rejects "no selection" (-1) and any index past the array, such as index 23 of the 23
			// basic types.
			if (types != null && list.SelectedIndex >= 0 && list.SelectedIndex < types.Length)
			{
				transitionType = types[list.SelectedIndex];
			}
		}

		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			// Short-circuits, so the base default is not called when no type was captured.
			if (transitionType < 0 || !base.OnGetDefault(ref set))
			{
				return false;
			}

			set.SetInt(TransitionItem.Type, (int)ASC_TYPE.INT32, transitionType);
			return true;
		}
	}

	/// <summary>The spin's value in seconds: the duration in milliseconds.</summary>
	class TransitionSpeedSpinActor : HpdfActor
	{
		/// <summary>
		/// Duration in milliseconds, or -1 when the spin gave no usable value.
		/// </summary>
		private int duration = -1;

		protected override void OnPreGetDefault(ref TalretecParameterSet set, RunEventArgs args)
		{
			INumberEditable spin = args.Sender as INumberEditable;
			// Seconds become rounded milliseconds, e.g. 2.25 gives 2250. A non-spin sender or a
			// "don't care" spin gives -1, and so does any negative value, which makes OnGetDefault
			// fail.
			duration = spin == null || spin.IsDontCare ? -1 : (int)Math.Round(spin.Value * 1000);
		}

		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			if (duration < 0 || !base.OnGetDefault(ref set))
			{
				return false;
			}

			set.SetInt(TransitionItem.Duration, (int)ASC_TYPE.INT32, duration);
			return true;
		}
	}

	/// <summary>The chosen monitor of the list the engine gives.</summary>
	class TransitionMonitorActor : HpdfActor
	{
		private int monitorIndex = -1;

		protected override void OnPreGetDefault(ref TalretecParameterSet set, RunEventArgs args)
		{
			Combo combo = args.Sender as Combo;
			// SelectedIndex is -1 when nothing is chosen, which OnGetDefault rejects.
			monitorIndex = combo == null ? -1 : combo.SelectedIndex;
		}

		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			if (monitorIndex < 0 || !base.OnGetDefault(ref set))
			{
				return false;
			}

			set.SetInt(TransitionItem.Monitor, (int)ASC_TYPE.INT32, monitorIndex);
			return true;
		}
	}

	/// <summary>The chosen effect option: the type and direction of the item, the items being those
	/// TransitionOptionListUpdater lists for the current type (the types of a group one after another).</summary>
	class TransitionOptionListActor : HpdfActor
	{
		/// <summary>
		/// A type whose attribute kind is DirectionType_Edit fills this many list items, which are
		/// directions 1 to 10.
		/// </summary>
		const int EditVariantCount = 10;

		/// <summary>
		/// Types that share one option list. When the current type is in a group, the list offers
		/// every type of that group one after another.
		/// </summary>
		static readonly int[][] optionGroups =
		{
			new int[] { HpdfTransitionDef.Transition_Hsplit, HpdfTransitionDef.Transition_Vsplit },
			new int[] { HpdfTransitionDef.Transition_Dissolve, HpdfTransitionDef.Transition_Fadein },
			new int[] { HpdfTransitionDef.Transition_Cut, HpdfTransitionDef.Transition_CutToBlack },
			new int[] { HpdfTransitionDef.Transition_Iris, HpdfTransitionDef.Transition_Diamond, HpdfTransitionDef.Transition_Fourboxwipe, HpdfTransitionDef.Transition_Square }
		};

		private int transitionType = -1;
		/// <summary>
		/// Only meaningful when transitionType is not negative; both are set together.
		/// </summary>
		private int direction = -1;

		protected override void OnPreGetDefault(ref TalretecParameterSet set, RunEventArgs args)
		{
			transitionType = -1;
			List list = args.Sender as List;
			if (list == null || list.SelectedIndex < 0)
			{
				return;
			}

			HpdfTransitionManagerProxy manager = HpdfApp.Instance.CoreApp.GetTransitionManager();
			int current = manager.GetTransitionType();
			// By default only the current type's own options are listed.
			int[] group = new int[] { current };
			foreach (int[] optionGroup in optionGroups)
			{
				if (Array.IndexOf(optionGroup, current) >= 0)
				{
					group = optionGroup;
				}
			}

			// Walks the group, subtracting each type's item count from index until the index falls
			// inside one type's items. Example: current Iris with 3 attribute items and Diamond
			// with 0. Index 3 passes Iris (index becomes 0), then Diamond takes it with direction
			// 0.
			int index = list.SelectedIndex;
			foreach (int type in group)
			{
				// Edit-kind types: index 4 gives direction 5, and index 12 moves on to the next
				// type as index 2.
				if (manager.GetAttributeType(type) == HpdfTransitionDef.DirectionType_Edit)
				{
					if (index < EditVariantCount)
					{
						transitionType = type;
						direction = index + 1;
						return;
					}
					index -= EditVariantCount;
					continue;
				}

				int count = manager.GetAttributeCount(type);
				// A type without attributes still takes one item, with direction 0, when it shares
				// a group. If it stands alone it adds no item, and nothing is selected.
				if (count == 0 && group.Length > 1)
				{
					count = 1;
					if (index == 0)
					{
						transitionType = type;
						direction = 0;
						return;
					}
				}
				else if (index < count)
				{
					transitionType = type;
					// The attribute at that position is mapped to a direction by the manager.
					direction = manager.ConvertAttToDir(type, manager.GetAttributeID(type, index));
					return;
				}
				// If the index is past every type's items, the loop ends with transitionType still
				// -1.
				index -= count;
			}
		}

		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			if (transitionType < 0 || !base.OnGetDefault(ref set))
			{
				return false;
			}

			set.SetInt(TransitionItem.Type, (int)ASC_TYPE.INT32, transitionType);
			set.SetInt(TransitionItem.Direction, (int)ASC_TYPE.INT32, direction);
			return true;
		}
	}

	/// <summary>
	/// These three linear actors add nothing to HpdfFrameActor.
	/// </summary>
	class TransitionOptionListLinearActor : HpdfFrameActor
	{
	}

	class TransitionOptionColorButtonLinearActor : HpdfFrameActor
	{
	}

	class TransitionOptionClockLinearActor : HpdfFrameActor
	{
	}

	/// <summary>Sets the transition's option on the engine: its type, direction and fill colour, each when given.</summary>
	abstract class TransitionOptionBaseActor : HpdfFrameActor
	{
		/// <summary>
		/// Returns false when no frame is current, and otherwise the frame action's result. A
		/// negative transitionType leaves type and direction out of the set, and a null colour
		/// leaves the colour out. A colour-only call passes (-1, 0, color).
		/// </summary>
		protected static bool ExecuteOption(int transitionType, int direction, ColorInfo color)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			// A fresh set is made for each call and disposed after the action has run.
			using (TalretecParameterSet set = new TalretecParameterSet((int)HpdfSetId.HPDFSETID.HPDFSETID_PRESENTATION_ITEM))
			{
				if (transitionType >= 0)
				{
					set.SetInt(TransitionItem.Type, (int)ASC_TYPE.INT32, transitionType);
					set.SetInt(TransitionItem.Direction, (int)ASC_TYPE.INT32, direction);
				}
				if (color != null)
				{
					// The colour goes in unsigned as UINT32, unlike the other items.
					set.SetUInt(TransitionItem.Color, (int)ASC_TYPE.UINT32, color.Argb);
				}
				return frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_PRESENTATION_TRANSITION_OPTION, set);
			}
		}
	}

	/// <summary>The V shape of the clock transitions (one item).</summary>
	class TransitionOptionVTypeListActor : TransitionOptionBaseActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			List list = args.Sender as List;
			// Only the single item at index 0 runs the action; any other index returns false.
			if (list == null || list.SelectedIndex != 0)
			{
				return false;
			}

			return ExecuteOption(HpdfTransitionDef.Transition_Vtype, 0, null);
		}
	}

	/// <summary>The variants 1 to 10 of a clock transition: the variant is the direction.</summary>
	abstract class TransitionOptionClockwiseListBaseActor : TransitionOptionBaseActor
	{
		/// <summary>
		/// Fixed by the subclass constructor to one of the two clock types.
		/// </summary>
		private int transitionType;

		protected TransitionOptionClockwiseListBaseActor(int transitionType)
		{
			this.transitionType = transitionType;
		}

		protected override bool OnRun(RunEventArgs args)
		{
			List list = args.Sender as List;
			if (list == null || list.SelectedIndex < 0)
			{
				return false;
			}

			// Index 0 gives direction 1, the same index+1 rule as the edit branch of
			// TransitionOptionListActor.
			return ExecuteOption(transitionType, list.SelectedIndex + 1, null);
		}
	}

	class TransitionOptionClockwiseListActor : TransitionOptionClockwiseListBaseActor
	{
		public TransitionOptionClockwiseListActor()
			: base(HpdfTransitionDef.Transition_Clockwise)
		{
		}
	}

	class TransitionOptionCounterClockwiseListActor : TransitionOptionClockwiseListBaseActor
	{
		public TransitionOptionCounterClockwiseListActor()
			: base(HpdfTransitionDef.Transition_CounterClockwise)
		{
		}
	}

	/// <summary>The fill colour of the colour transition.</summary>
	class TransitionFillColorListActor : TransitionOptionBaseActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			ColorInfo color = null;
			// Takes the colour from a ColorPicker or a ColorButton. Any other sender, or a null
			// colour, returns false without an action.
			if (args.Sender is ColorPicker)
			{
				color = (args.Sender as ColorPicker).CurrentColor;
			}
			else if (args.Sender is ColorButton)
			{
				color = (args.Sender as ColorButton).ColorInfo;
			}
			if (color == null)
			{
				return false;
			}

			// -1 keeps the transition's type and direction out of the set, so only the colour is
			// sent.
			return ExecuteOption(-1, 0, color);
		}
	}
}
