/*
 * Four actors switch the render method of the current frame's open document: one page view, one
 * page scrolling, two page view and two page scrolling. Each returns false without a frame or an
 * open document. Otherwise it builds a render option parameter set with its method and runs the
 * set render method action.
 */
namespace Hpdf.Actor
{
	using Talretec.Controls;
	using Talretec.Controls.Actors;
	using Talretec.Office.Dlg;

	class ViewLayoutOnePageViewActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			// A closed document returns false before any parameter set is built.
			if (!frame.DocumentProxy.IsOpened())
			{
				return false;
			}
			
			// The set is disposed when the using block ends, right after ExecuteSetAction returns.
			using (TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(HpdfApp.PSID_RENDER_OPTION))
			{
				// Only this render method value differs between the four actors; the set id, key
				// and action are the same.
				set.SetInt(HpdfApp.PARAM_RENDER_METHOD, 4, (int)HpdfAppModule.HpdfRenderMethodType.ONE_PAGE_VIEW);
				frame.ExecuteSetAction(HpdfApp.HpdfActionId.AID_SET_RENDER_METHOD, set);
			}
			return true;
		}
	}

	class ViewLayoutOnePageScrollingActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (!frame.DocumentProxy.IsOpened())
			{
				return false;
			}
			
			using (TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(HpdfApp.PSID_RENDER_OPTION))
			{
				set.SetInt(HpdfApp.PARAM_RENDER_METHOD, 4, (int)HpdfAppModule.HpdfRenderMethodType.ONE_PAGE_SCROLLING);
				frame.ExecuteSetAction(HpdfApp.HpdfActionId.AID_SET_RENDER_METHOD, set);
			}
			return true;
		}
	}

	class ViewLayoutTwoPageViewActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (!frame.DocumentProxy.IsOpened())
			{
				return false;
			}			
			
			using (TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(HpdfApp.PSID_RENDER_OPTION))
			{
				set.SetInt(HpdfApp.PARAM_RENDER_METHOD, 4, (int)HpdfAppModule.HpdfRenderMethodType.TWO_PAGE_VIEW);
				frame.ExecuteSetAction(HpdfApp.HpdfActionId.AID_SET_RENDER_METHOD, set);
			}
			return true;
		}
	}

	class ViewLayoutTwoPageScrollingActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (!frame.DocumentProxy.IsOpened())
			{
				return false;
			}			
			
			using (TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(HpdfApp.PSID_RENDER_OPTION))
			{
				set.SetInt(HpdfApp.PARAM_RENDER_METHOD, 4, (int)HpdfAppModule.HpdfRenderMethodType.TWO_PAGE_SCROLLING);
				frame.ExecuteSetAction(HpdfApp.HpdfActionId.AID_SET_RENDER_METHOD, set);
			}
			return true;
		}
	}

	class ToggleAnnotationActor : HpdfActor
	{
	}
}
