/*
 * Connects the zoom dialog to the document zoom settings and adds status bar zoom controls.
 * ZoomDlgActor makes itself the dialog's site and supplies a converter between engine and dialog
 * zoom sets. The converter translates the fit mode both ways and copies the scale value unchanged.
 * The slider actor sends the slider position as the zoom value. The zoom button actor runs the
 * ZoomDlg actor with the same sender.
 */
namespace Hpdf.Actor
{
	using Talretec.Controls;
	using Talretec.Controls.Actors;
	using Talretec.Drawing;
	using Talretec.Office.Dlg;
	using Talretec.Controls.Widgets;
	using TalretecParameterSetModule;
	using Hpdf.Define;

	class ZoomDlgActor : HpdfDlgActor, ZoomDlg_Hpdf.IZoomDlgSite
	{
		class ZoomDlgParameterSetConverter : IParameterSetConverter
		{
			private int dlgSetId = 0;
			private int engineSetId = 0;

			public ZoomDlgParameterSetConverter(int dlgSetId, int engineSetId)
			{
				this.dlgSetId = dlgSetId;
				this.engineSetId = engineSetId;
			}

			public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
			{
				TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(this.dlgSetId);

				set.SetUInt(ZoomDlg_Hpdf.PARAM_DLG_ZOOM_KIND, 4, GetZoomIndex(engineSet));

				int pageScale = engineSet.GetInt(HpdfApp.PARAM_DOCUMENT_ZOOM_VALUE);
				set.SetInt(ZoomDlg_Hpdf.PARAM_DLG_ZOOM_VALUE, 5, pageScale);

				return set;
			}

			public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
			{
				TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(this.engineSetId);
				set.SetUInt(HpdfApp.PARAM_DOCUMENT_ZOOM_KIND, 4, GetZoomType(dlgSet));

				int scale = dlgSet.GetInt(ZoomDlg_Hpdf.PARAM_DLG_ZOOM_VALUE);
				set.SetInt(HpdfApp.PARAM_DOCUMENT_ZOOM_VALUE, 5, scale);

				return set;
			}

			/// <summary>
			/// Fit width maps to ZT_FIT_WIDTH and fit page to ZT_FIT_HEIGHT; any other engine kind
			/// gives -1.
			/// </summary>
			private int GetZoomIndex(TalretecParameterSetModule.TalretecParameterSet engineSet)
			{
				int zoomType = engineSet.GetUInt(HpdfApp.PARAM_DOCUMENT_ZOOM_KIND);
				int zoomIndex = -1;

				if (zoomType == (int)HpdfApp.DocumentZoomType.DZT_ZOOM_FITWIDTH)
					zoomIndex = (int)ZoomDlg_Hpdf.ZoomType.ZT_FIT_WIDTH;
				else if (zoomType == (int)HpdfApp.DocumentZoomType.DZT_ZOOM_FITPAGE)
					zoomIndex = (int)ZoomDlg_Hpdf.ZoomType.ZT_FIT_HEIGHT;

				return zoomIndex;
			}

			/// <summary>
			/// Reverse mapping: the two fit indexes map back to their fit types. Every other index,
			/// such as the -1 from GetZoomIndex, becomes DZT_ZOOM_SCALE.
			/// </summary>
			private int GetZoomType(TalretecParameterSetModule.TalretecParameterSet dlgSet)
			{
				int zoomIndex = (int)dlgSet.GetUInt(ZoomDlg_Hpdf.PARAM_DLG_ZOOM_KIND);

				if (zoomIndex == (int)ZoomDlg_Hpdf.ZoomType.ZT_FIT_WIDTH)
					return (int)HpdfApp.DocumentZoomType.DZT_ZOOM_FITWIDTH;
				else if (zoomIndex == (int)ZoomDlg_Hpdf.ZoomType.ZT_FIT_HEIGHT)
					return (int)HpdfApp.DocumentZoomType.DZT_ZOOM_FITPAGE;

				return (int)HpdfApp.DocumentZoomType.DZT_ZOOM_SCALE;
			}
		};

		public int ComputeZoomFit(int zoomType)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			int scale = 100;

			if (frame == null)
				return scale;

			return scale;
		}

		#region Actor 멤버

		/// <summary>
		/// Besides creating the converter, this points the dialog's site back at this actor. The
		/// converter is built with dialog set id 0 and the actor's SetId as the engine set id.
		/// </summary>
		protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
		{
			(Dlg as ZoomDlg_Hpdf).DlgSite = this;
			return new ZoomDlgParameterSetConverter(0, SetId);
		}

		#endregion
	}

	class ZoomDecActor : HpdfActor
	{
	}

	class ZoomIncActor : HpdfActor
	{
	}

	class Zoom100Actor : HpdfActor
	{
	}

	class ZoomFitActor : HpdfActor
	{
	}

	class ZoomWidthActor : HpdfActor
	{
	}

	/// <summary>
	/// 상태 표시줄의 슬라이더 값을 보기 배율로 한다.
	/// </summary>
	class StatusBarZoomSliderActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			Slider slider = args.Sender as Slider;
			if (frame == null || slider == null)
			{
				return false;
			}

			TalretecParameterSet param = new TalretecParameterSet((int)HpdfSetId.HPDFSETID.HPDFSETID_VIEW_ZOOM);
			param.SetInt(HpdfApp.PARAM_DOCUMENT_ZOOM_VALUE, 5, (int)slider.Cur);
			// The actor's result is whatever the frame action returns; the set is disposed once
			// that call returns.
			bool result = frame.ExecuteSetAction((int)HpdfActionID.HPDFAID_STATUSBAR_ZOOM_SLIDER, param);
			param.Dispose();

			return result;
		}
	}

	/// <summary>
	/// 상태 표시줄의 배율 단추: 배율 대화상자(ZoomDlg)를 연다.
	/// </summary>
	class StatusBarZoomDlgActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			// Hands off to the ZoomDlg actor with the same sender and returns its result.
			return HpdfApp.ActorManager.Run("ZoomDlg", args.Sender);
		}
	}
}
