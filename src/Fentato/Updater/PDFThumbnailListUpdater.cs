/*
 * Keeps the thumbnail list of the open PDF in step with the document, with one list item per page,
 * each starting as a blank placeholder image that asks to be drawn. OnUpdate builds the items on
 * first use. On later updates it picks which pages near the visible range to render or rescale,
 * and frees thumbnails more than 50 pages away. ReOwnerDrawItem queues the rendering on the WPF
 * dispatcher at idle priority: it draws each page once at the view's maximum item size, stores
 * that image in the frame's ThumbnailCache keyed by page index, and shows a copy scaled by
 * ResizeSource to the current item size. The cache is shared between OnUpdate and the queued work,
 * and its entries let a size change be served by rescaling instead of redrawing.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using FentatoAppModule;
using Talretec.Common;
using Talretec.Controls;
using Talretec.Controls.Cells;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Fentato.Frame;
using Fentato.View;
using Fentato.Workspace.Print;
using Fentato.Workspace.Print.SettingManagers;
using Fentato.Workspace.Print.ViewModels;
using Fentato.Workspace.View;
using Fentato.Workspace.View.Frame;
using Fentato.Workspace.View.ScaleManagers;
using Fentato.Workspace.View.ZoomManagers;
using Size = System.Windows.Size;
using Pen = System.Drawing.Pen;
using Brushes = System.Drawing.Brushes;
using Image = Talretec.Controls.Image;
using BitmapSource = System.Windows.Media.Imaging.BitmapSource;
using SystemColors = System.Windows.SystemColors;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using Talretec.Controls.Backup;
using System.Windows.Interop;
using System.Windows.Media;
using Talretec.Controls.Words;
using Talretec.Controls.Container;
using Talretec.Controls.AttrType;
using System.Security.Cryptography;
using System.Linq;
using FentatoPresentationModule;
using Fentato.Context;
using RelayCommandUsingLambda;
using System.Drawing.Drawing2D;

namespace Fentato.Updater
{													
// 제목: PDFThumbnailView
// 분류: 자동생성
// 설명: 현재 열린 PDF 문서에 대한 페이지 섬네일
internal	class	PDFThumbnailListUpdater	:	FentatoListOwnerDrawUpdater
	{
					/// <summary>
					/// Runs on each update of the thumbnail list. A flag of 8 also clears the
					/// thumbnail view and its cache, and a flag of 4 or 8 afterwards sets the
					/// selection to the current page; with any other flag only the items are
					/// refreshed.
					/// </summary>
					protected	override	void	OnUpdate(Widget	widget,	int	flag)
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		if(widget	==	null)
		{
			return;
		}
		
		List	list		=	widget	as	List;
		if(list		==	null)
		{
			return;
		}


		// Base setup runs before the frame checks, so it happens even when no frame or thumbnail
		// view exists.
		OnInit(widget);
		FentatoFrame frame	=	FentatoApp.Instance.Current;
		if(frame	==	null)	return;
		if(frame.ThumbnailView	==null)	return;
		
		
		// Thumbnails are square, with both sides taking the view's ItemSize; the size-change check
		// below compares this height with existing images.
		ImageWidth												=	frame.ThumbnailView.ItemSize;
		ImageHeight												=	frame.ThumbnailView.ItemSize;

		if(flag	==	8)
		{
			frame.ThumbnailView.Reset();
			frame.ThumbnailView.InitializeThumbnailCache();
		}

					

		OnCheckItemCount(list);
		list.IsEnabled									=	OnIsEnable();
		if(list.ItemsCount	==	0)
		{
			//	아이템	추가
			OnInitList(list);
			// The loop condition calls OnGetItemCount again on each pass; it returns the page
			// count, so one placeholder is added per page. Each placeholder is invalid and carries
			// its OwnerDrawingInfo in Tag, so the first RequestSource it raises reaches
			// Image_RequestSource and queues its rendering.
			for	(var	i	=	0;		i	<	OnGetItemCount(list.Id);		++i)
			{
				Data	item							=	new	Data(null,	null,	null);
				item.Image								=	Image.CreateNullImage(	FentatoApp.ControlEngine,	ImageWidth,	ImageHeight);
				item.Image.Tag							=	new	OwnerDrawingInfo(OnGetGroupIndex(list.Id), item);
				item.Image.IsValid						=	false;
				item.Image.RequestSource				+=	new	System.Windows.RoutedEventHandler(Image_RequestSource);
				list.AddItem(item);
			}
		}
		else
		{
			ArrayList	addedItemList					=	new ArrayList();
			// The near window is the visible pages widened by 5 on each side and clamped to the
			// list: with pages 20 to 24 visible in a 100-page document, start is 15 and end is 29.
			int	start=	Math.Max(	0, (FentatoThumbnailView.CurrentVisiblePage.start-5));
			int end	=	Math.Min(	list.ItemsSource.Count - 1,  (FentatoThumbnailView.CurrentVisiblePage.end+5));
			// A size change is detected by comparing the new item height with the image at start.
			// If they differ, every image in the ranges below is treated as needing a new source.
			Boolean bIsZoom = (ImageHeight	!=	list.GetItemAt(start).Image.Height);
			for(int j=0;j<list.ItemsSource.Count;j++)
				{
					Data	item							=	list.ItemsSource.GetAt(j);
					bool bInRange = (j >=start  &&  j <=end);
				    // Near-window pages that are unrendered or sized for the old zoom are
				    // collected first, so they are handled before the wider band.
				    if (bInRange )
				      {
				        
						if(!item.Image.IsValid  ||  bIsZoom	)
						{
							addedItemList.Add(j);
							continue;	
						}
						
					  }
					// Any other item whose render is still pending in the dispatcher queue has
					// that operation passed to Image.ResetDispatcherOperation, the same call the
					// Aborted and Completed handlers make.
					if(item.Image.DispatcherOperation				!=	null  &&  item.Image.DispatcherOperation.Status	==	DispatcherOperationStatus.Pending)
					{
					   Image.ResetDispatcherOperation(item.Image);
						continue;
					}

				}

			//	캐시로 채운다.	(+-50 페이지만)
				int	start1=	Math.Max(	0, (FentatoThumbnailView.CurrentVisiblePage.start-50));
				int end1	=	Math.Min(	list.ItemsSource.Count - 1,  (FentatoThumbnailView.CurrentVisiblePage.end+50));
				// The wider band reaches 50 pages to either side; for pages 20 to 24 in 100 pages
				// it spans 0 to 74. Its pages outside the near window are appended after the near
				// ones under the same test.
				for(int j=start1; j<=end1; j++)
				{
					Data	item							=	list.ItemsSource.GetAt(j);
					bool bInRange = (j >=start && j <= end);
					if (!bInRange)
					  {
						if(!item.Image.IsValid  ||  bIsZoom)
						{
							addedItemList.Add(j);
						
							continue;	
						}
					  }

				
				}

			// Each collected page is now refreshed in that order. IsOwnerDrawItemClear returns
			// false here, so existing images are reused rather than replaced up front.
			foreach(int	i	in	addedItemList)
			{
				Data	item							=	list.ItemsSource.GetAt(i);
				if(item	!=	null)
				{
					//	추가된	이미지를	초기화.
						if(IsOwnerDrawItemClear())
						{
							item.Image						=	Image.CreateNullImage(	FentatoApp.ControlEngine,	ImageWidth,	ImageHeight);
							item.Image.Tag					=	new	OwnerDrawingInfo(OnGetGroupIndex(list.Id),	item);
							item.Image.RequestSource		+=	new	System.Windows.RoutedEventHandler(Image_RequestSource);
						}
						else
						{
							if(	bIsZoom)	
							{
							   
								// On a size change, pages within 10 of the visible range (start
								// and end already include 5) are rescaled from the cached
								// full-size render without redrawing; for pages 20 to 24 that is
								// 10 to 34. If there is no cached image or resizing fails, the old
								// image stays.
								if(i >= start-5  &&  i <= end+5)
								{
								      BitmapSource	imageSource		=	null;
									  Image image=null;
									  try
									    {
									    frame.ThumbnailView.ThumbnailCache.TryGetValue(i, out image);
									    } 
									  catch   (Exception)
										{
										  //여러 Thread에서 Access하면서 Dictonary에 값이 추가되면서 Hash Rebulding px로 Key not found exception가 뜨는 경우가 있음. 그럴때는 그냥 넘어가기
										   image = null;
										}  
										if(image	!=	null)
										{
											imageSource		=	ResizeSource(image.Source, ImageWidth,	ImageHeight);
										}
									if(imageSource	!=	null)
									{
										if(item.Image	!=	null)
										{
											item.Image.Dispose();
											item.Image						=	null;
										}
										item.Image									=	new	Image(	FentatoApp.ControlEngine,	imageSource);
										item.Image.IsValid							=	true;	
									}
									}
								else
								{
									// Farther pages get a fresh invalid placeholder, so they are
									// drawn at the new size only when they raise RequestSource.
									item.Image.Dispose();
									item.Image									=	Image.CreateNullImage(		FentatoApp.ControlEngine,	ImageWidth,	ImageHeight);
									item.Image.Tag								=	new	OwnerDrawingInfo(OnGetGroupIndex(list.Id),	item);	//	==	Image에	RequestSource를	한번만	걸기	위함.
									item.Image.IsValid							=	false;	//	가상화면	이벤트를	발생시키기	위해서.
									item.Image.RequestSource					+=	new	System.Windows.RoutedEventHandler(Image_RequestSource);
								}
									
							}
							else
							{
								// Without a size change only invalid images are redrawn, and they
								// are queued directly through ReOwnerDrawItem instead of waiting
								// for a RequestSource.
								if(!item.Image.IsValid)
								{
									item.Image.Tag							=	new	OwnerDrawingInfo(OnGetGroupIndex(list.Id),	item);	//	==	Image에	RequestSource를	한번만	걸기	위함.
									ReOwnerDrawItem(item.Image.Tag	as	OwnerDrawingInfo);
								}
							}
						}
				}
			}
				
			// Pages outside the wider band are reset to placeholders, and their cached renders are
			// disposed and removed. This keeps the cache to the visible pages plus 50 on each
			// side.
			for(int	i=0;	i<=	list.ItemsSource.Count-1;	i++)
				{
				  if(i<start1	||	i>end1)
				     {
						Data	item=	list.ItemsSource.GetAt(i);
						item.Image.Dispose();
						item.Image							=	null;
						item.Image							=	Image.CreateNullImage(	FentatoApp.ControlEngine,	ImageWidth,	ImageHeight);
						item.Image.Tag	=	new	OwnerDrawingInfo(OnGetGroupIndex(list.Id),	item);
						item.Image.IsValid									=	false;	//	가상화면	이벤트를	발생시키기	위해서.
						item.Image.RequestSource					+=	new	System.Windows.RoutedEventHandler(Image_RequestSource);

						  Image image=null;
						try
						    {
                               frame.ThumbnailView.ThumbnailCache.TryGetValue(i, out image);
							} 
						catch   (Exception)
							{
								//여러 Thread에서 Access하면서 Dictonary에 값이 추가되면서 Hash Rebulding px로 Key not found exception가 뜨는 경우가 있음. 그럴때는 그냥 넘어가기
							   image = null;
							}
						if(image	!=	null)
						{
							image.Dispose();
							image		=	null;
							frame.ThumbnailView.ThumbnailCache.Remove(i);
						}
				     }
				  }
		}
		// Selection is set last so it applies to the refreshed list.
		if(flag	==	4	||	flag	==	8)
		{
			list.SelectedIndex								=	OnGetSelectedIndex(list.Id);
		}	
	}

					/// <summary>
					/// Raised by a placeholder image when it needs a source. The image's Tag
					/// supplies the group and page to draw.
					/// </summary>
					protected	override	void	Image_RequestSource(object	sender,	System.Windows.RoutedEventArgs	e)
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		Image	image	=	sender	as	Image;
		if(image	==	null		||	image.Tag	==	null)
		{
			return;
		}
	
		OwnerDrawingInfo	info	=	(FentatoOwnerDrawUpdater.OwnerDrawingInfo)image.Tag;
		//	OnOwnerDrawing	==	Unit	에서	다시	그리기	요청.
		if(info	==	null)
		{
			return;
		}

		ReOwnerDrawItem(info);
					}

					/// <summary>
					/// Queues drawing of one page on the application dispatcher at the priority
					/// from GetDispatcherPriority. A non-null DispatcherOperation means a request
					/// is already queued for this image, so no second one is added.
					/// </summary>
					protected	override	void	ReOwnerDrawItem(OwnerDrawingInfo	info)
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		if(info.Data.Image.DispatcherOperation	!=	null)
		{
			return;
		}
		info.Data.Image.DispatcherOperation		=	System.Windows.Application.Current.Dispatcher.BeginInvoke(	new	System.Action(() =>
			{
				FentatoFrame frame	=	FentatoApp.Instance.Current;
				if(frame	==	null)	return;
				if(info		==	null		||	info.Data	==	null)
				{
					return;
				}

				// Only an invalid image is redrawn, while the caption below is refreshed in either
				// case.
				if(info.Data.Image															!=	null		&&	!info.Data.Image.IsValid)
				{
					Talretec.Controls.Image	Image								=	null;
					if (frame != null && frame.ThumbnailView != null && frame.ThumbnailView.ThumbnailCache != null )
					  {
						  try
						    {
						       frame.ThumbnailView.ThumbnailCache.TryGetValue(info.Data.DataSourceIndex, out Image);
						    } 
						   catch (Exception)
							{
							//여러 Thread에서 Access하면서 Dictonary에 값이 추가되면서 Hash Rebulding px로 Key not found exception가 뜨는 경우가 있음. 그럴때는 그냥 넘어가기
								Image = null;
							}
					  }
					if(Image																==	null)
					{
						// The page is rendered at the view's maximum item size, falling back to
						// 150 when that value can't be read. The cache keeps this larger render,
						// and the list shows a copy scaled to ImageWidth by ImageHeight.
						int maxSize = 150;//DEFAULT_THUMBNAIL_SIZE
						try
						{
						  maxSize = FentatoApp.Instance.Current.MainViewLayout.ThumbnailView.ItemMaxSize;
						}
						catch (Exception)
						{
						}
						IntPtr	hbitmap													=	OnGetDrawItem(info.GroupIndex,	info.Data.DataSourceIndex,	maxSize,maxSize);
						if(hbitmap															!=	IntPtr.Zero)
						{
							Image													=	Image.CreateFromHBitmap(FentatoApp.ControlEngine,	hbitmap);
								if (frame != null && frame.ThumbnailView != null && frame.ThumbnailView.ThumbnailCache != null)
								{
									frame.ThumbnailView.ThumbnailCache.Add(info.Data.DataSourceIndex, Image);
								}
						}
					}
					// If no bitmap came back or scaling fails, the item gets a blank invalid image
					// of the item size instead.
					if(Image	!=	null)
					{
						BitmapSource		imageSource						=	ResizeSource(Image.Source, ImageWidth,	ImageHeight);
						if(imageSource	!=	null)
						{
							if(info.Data.Image				!=	null)
							{
								info.Data.Image.Dispose();
								info.Data.Image				=	null;
							}
							info.Data.Image					=	new	Image(	FentatoApp.ControlEngine,	imageSource);
							info.Data.Image.IsValid			=	true;	//	가상화면	이벤트를	발생시키기	위해서.
						}
						else
						{
							info.Data.Image.Dispose();
							info.Data.Image					=	Image.CreateNullImage(	FentatoApp.ControlEngine,	ImageWidth,	ImageHeight);
							info.Data.Image.IsValid			=	false;	//	가상화면	이벤트를	발생시키기	위해서.
						}
					}
					else
					{
						info.Data.Image.Dispose();
						info.Data.Image						=	Image.CreateNullImage(	FentatoApp.ControlEngine,	ImageWidth,	ImageHeight);
						info.Data.Image.IsValid				=	false;	//	가상화면	이벤트를	발생시키기	위해서.
					}
					

				}
				if(OnGetDrawItemCaption(info.GroupIndex,	info.Data.DataSourceIndex)	!=	null)
				{
					info.Data.Caption						=	OnGetDrawItemCaption(info.GroupIndex,	info.Data.DataSourceIndex);
				}
			}	),	GetDispatcherPriority());

		//	Handling events from consumers
		info.Data.Image.DispatcherOperation.Aborted			+=	(object	obj,	EventArgs	args)	=>
																{
																	// These handlers read info.Data.Image when they
																	// fire, so after the queued work has swapped in a
																	// new Image they act on that new one.
																	Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
																};
		info.Data.Image.DispatcherOperation.Completed			+=	(object	obj,	EventArgs	args)	=>
																{
																	Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
																};
	}

					/// <summary>
					/// Returns a GDI bitmap handle for one page from the frame, or IntPtr.Zero when
					/// no frame is current; ReOwnerDrawItem wraps the handle with
					/// Image.CreateFromHBitmap.
					/// </summary>
					protected	virtual	IntPtr	OnGetDrawItem(int	groupIndex,	int	itemIndex,	int	itemWidth,	int	itemHeight)
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		FentatoFrame frame	=	FentatoApp.Instance.Current;
		if(frame	==	null)	return	IntPtr.Zero;
		return	frame.GetOwnerDrawItem(OnGetActionId(),	groupIndex,	itemIndex,	itemWidth,	itemHeight);
	}

					/// <summary>
					/// Queued draws run only once the dispatcher has no higher-priority work such
					/// as input or layout.
					/// </summary>
					protected	override	DispatcherPriority	GetDispatcherPriority()
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		return	DispatcherPriority.ApplicationIdle;
	}
	
					protected	override	Boolean	IsOwnerDrawItemClear()
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		return	false;
	}
					
					protected	override	void	OnInitList(List	list)
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		base.OnInitList(list);
	}

					/// <summary>
					/// One item per page; the count is zero while there is no frame, no UI helper
					/// or no open document.
					/// </summary>
					protected	override	int	OnGetItemCount(string	id)
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		FentatoFrame frame	=	FentatoApp.Instance.Current;
		if(frame	==	null)	return	0;
		FentatoUIHelper	uiHelper	=	frame.GetUIHelper();
		if(uiHelper	==	null)	return	0;
		if(!frame.DocumentProxy.IsOpened())
		{
			return	0;
		}
		return	frame.DocumentProxy.GetTotalPage();
	}

					/// <summary>
					/// Every item shares group 0.
					/// </summary>
					protected	override	int	OnGetGroupIndex(string	id)
					{
// 주의: 건드리지마세요.
		return	0;
	}

					/// <summary>
					/// Returns -1, meaning no selection, when no document is open.
					/// </summary>
					protected	override	int	OnGetSelectedIndex(string	id)
					{
// 주의: 자동화된 코드이므로 수정하지마시오.
		FentatoFrame frame	=	FentatoApp.Instance.Current;
		if(frame	==	null)	return	-1;
		if(!frame.DocumentProxy.IsOpened())
		{
			return	-1;
		}
		return	frame.MarkerProxy.GetCurrentPageIndex();
	}
	/// <summary>
	/// Converts a WPF bitmap to a GDI+ Bitmap by encoding it as BMP in memory. The second Bitmap
	/// copy detaches the result from the stream, which GDI+ otherwise needs kept open for the
	/// bitmap's lifetime. Returns null on any failure.
	/// </summary>
	private	System.Drawing.Bitmap BitmapFromSource(BitmapSource bitmapsource) 
	{
		System.Drawing.Bitmap bitmap = null;
		try
			{
		    using (MemoryStream outStream = new MemoryStream())
			    {
				BitmapEncoder enc		=	new BmpBitmapEncoder();
				enc.Frames.Add(BitmapFrame.Create(bitmapsource));
				enc.Save(outStream);
				using (System.Drawing.Bitmap streamBitmap	=	new System.Drawing.Bitmap(outStream))
				{
					bitmap				=	new System.Drawing.Bitmap(streamBitmap);
				}
			    }
			}
		catch (Exception)
			{
			bitmap = null;
			}
		return bitmap;
      }
	/// <summary>
	/// Stretches source to exactly width by height without keeping its aspect ratio. Returns a new
	/// WPF bitmap, or null if conversion, drawing or handle creation fails.
	/// </summary>
	public BitmapSource ResizeSource(BitmapSource source, int width, int height)
	{	
		BitmapSource backstoreBitmap=null;

	   using (System.Drawing.Image image	=	BitmapFromSource(source))
		{
			if (image == null)
				return null;
		   using (Bitmap Bitmap = new System.Drawing.Bitmap(width, height))
			{
			 if(Bitmap	== null)
				return null;
			
			try { Bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution); }
			catch (Exception) 
				{
				return null;
				}
			
			using(Graphics graphics = Graphics.FromImage(Bitmap))
			{
				// SourceCopy writes pixels instead of blending them with the empty target, and the
				// bicubic filter is the slow, high-quality step.
				graphics.CompositingMode						=	CompositingMode.SourceCopy;
				graphics.CompositingQuality						=	CompositingQuality.HighQuality;
				graphics.InterpolationMode						=	InterpolationMode.HighQualityBicubic;	//	Bicubic	4x4	계산들이서		속도	느림
				graphics.SmoothingMode							=	SmoothingMode.HighSpeed;
				graphics.PixelOffsetMode						=	PixelOffsetMode.HighSpeed;

				using(System.Drawing.Imaging.ImageAttributes wrapMode	=	new	System.Drawing.Imaging.ImageAttributes())
				{
					var destRect								=	new System.Drawing.Rectangle(0, 0, width, height);
					// TileFlipXY mirrors the source at its edges while sampling, which keeps
					// border pixels from fading into the area outside the image.
					wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
					try
					{
						graphics.DrawImage(image, destRect, 0,	0,	image.Width, image.Height,	GraphicsUnit.Pixel,	wrapMode);
					} 
					catch (ArgumentNullException) 
					{
						//( srcWidth * srcHeight == 0 ) is not allowed
						return null;
					}
				}
			}
			IntPtr hBitmap = IntPtr.Zero;
			try 
				{
				// GetHbitmap creates a GDI object that this method owns. The finally block deletes
				// it after CreateBitmapSourceFromHBitmap has built the WPF bitmap.
				hBitmap = Bitmap.GetHbitmap();
				backstoreBitmap =Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
				} 
			catch( Exception) 
				{
				backstoreBitmap = null;
				}
			finally { NativeMethods.DeleteObject(hBitmap); }
			}
		}   
		return backstoreBitmap;
}	}}
