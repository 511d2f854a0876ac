/*
 * Shows a list of itemMax items in an NGUI scroll view with a fixed pool of itemLines ×
 * itemsParLine cells, reassigning cells to new item indices as the content moves. Initialize
 * builds and lays out the pool and hooks the panel's clip-move callback so RecycleContent runs
 * whenever the view scrolls; Reset rebuilds it for a new count. RecycleContent moves cells that
 * leave one side of the pool's span to the other, fires the scroll-out and scroll-in callbacks,
 * re-sorts the pool by position and updates the optional scroll bar.
 */
using UnityEngine;
using System;



[RequireComponent(typeof(UIScrollView))]
[RequireComponent(typeof(UIPanel))]
public class UIDynamicContent : MonoBehaviour 
{
	/// <summary>
	/// Pairs a pooled cell with the item index it shows; cells parked past the last item can hold
	/// an index at or above itemMax.
	/// </summary>
	public class Child
	{
		public int index;
		public Transform transform;
	}

	public int itemWidth = 100;
	public int itemHeight = 100;

	/// <summary>
	/// Cells per row in a vertical list, or per column in a horizontal one; it is used as a divisor
	/// throughout.
	/// </summary>
	public int itemsParLine = 1;
	
	public int itemLines = 7;

	public GameObject prefab;

	int itemMax = 100;
	
	/// <summary>
	/// Kept sorted by position after each recycle, so entry 0 is the top (vertical) or left
	/// (horizontal) cell.
	/// </summary>
	private BetterList<Child> mChildren = new BetterList<Child>();

	Transform mTrans;
	UIPanel mPanel;
	UIScrollView mScroll;
	bool mHorizontal;
	
	/// <summary>
	/// Panel local position right after the scroll view is reset; scroll bar values measure
	/// displacement from it.
	/// </summary>
	Vector3 mScrollRootOrg = Vector3.zero;
	/// <summary>
	/// Added to that displacement when useAdjustCell finds a cell away from its index-based
	/// position.
	/// </summary>
	Vector3 mScrollRootOrgOffset = Vector3.zero;
	/// <summary>
	/// Panel position at the previous RecycleContent; comparing with it gives the scroll direction.
	/// </summary>
	Vector3 mScrollRootBack = Vector3.zero;

	/// <summary>
	/// Called with item index and cell whenever a cell receives a valid item, at creation and on
	/// recycling; eventScrollOut runs before a cell gives up a valid index.
	/// </summary>
	public Action<int, Transform> eventScrollIn;
	public Action<int, Transform> eventScrollOut;
	public Action<int, Transform> eventRefresh;
	
	/// <summary>
	/// Line to auto-scroll to in Update; zero means none.
	/// </summary>
	int initLine;

	public UIProgressBar			mScrollBar;
	public bool useAdjustCell = false;
	
	public void Initialize(int item_max, Action<int, Transform> scroll_in_callback, Action<int, Transform> scroll_out_callback = null, int init_line = 0, Action<int, Transform> refresh_callback = null)
	{
		itemMax = item_max;
		this.eventScrollIn = scroll_in_callback;
		this.eventScrollOut = scroll_out_callback;
		this.eventRefresh = refresh_callback;
		this.initLine = init_line;
		
		CreateEmptyCell();
		RecycleContent();
		SetScrollBarResizeEvent();
		mPanel.Invalidate(true);
	}
	
	public void Reset(int item_max, int init_line = 0)
	{
        try
        {
            // An empty pool means no cells were built yet, so the call does nothing.
            if (mChildren.size == 0)
            {
                return;
            }

            itemMax = item_max;
            this.initLine = init_line;

            CreateEmptyCell();
            RecycleContent();
            mPanel.Invalidate(true);
        }
        catch (Exception ex)
        {
            // Failures are reported to Crashlytics with the pool size, counts and panel name
            // rather than rethrown.
            if (mChildren != null)
                Fabric.Crashlytics.Crashlytics.SetKeyValue("mChildren.size", mChildren.size.ToString());
            Fabric.Crashlytics.Crashlytics.SetKeyValue("itemMax", itemMax.ToString());
            Fabric.Crashlytics.Crashlytics.SetKeyValue("initLine", initLine.ToString());

            if (mPanel != null)
                Fabric.Crashlytics.Crashlytics.SetKeyValue("mPanel.name", mPanel.name);

            Fabric.Crashlytics.Crashlytics.Log(ex.Message);
            Fabric.Crashlytics.Crashlytics.SetUserIdentifier(PlayerPrefs.GetString("account_id"));
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(new Exception("TrackException"));
            Fabric.Crashlytics.Crashlytics.RecordCustomException("track exception", "UIDynamicContent.Reset", st);
        }
	}

    public void RefreshItem ()
    {
        for (int i = 0; i < this.mChildren.size; ++i)
        {
            // Parked cells with an index at or past itemMax are skipped, so the callback only sees
            // real items.
            if (this.eventRefresh != null && this.mChildren[i].index>=0 && this.mChildren[i].index<itemMax)
                this.eventRefresh(this.mChildren[i].index, this.mChildren[i].transform);
        }
        
        mPanel.Invalidate(true);
    }

    public BetterList<Child> GetChildren()
    {
        return this.mChildren;
    }
	
	public void ScrollToEndLine()
	{
		this.ScrollToAnyLine(itemMax-1);
	}
	
	public void ScrollToAnyLine(int line)
	{
		if (!CanScroll ())
			return;
		
		// Steps the content up one item height at a time, at most itemMax steps, and stops once a
		// pooled cell holding the wanted item index sits above the panel's bottom-left corner.
		bool flag = true;
		for (int i = 0; i < this.itemMax; ++i)
		{
			mScroll.MoveRelative(new Vector3(0, this.itemHeight, 0));
			foreach(Child child in mChildren)
			{
				if (child.index == line)
				{
					Vector3[] corners = mPanel.worldCorners;
					if (child.transform.position.y > corners[0].y)
					{
						flag = false;
						break;
					}
				}
			}
			if (!flag)
			{
				break;
			}
		}

	}
	
	
	public void MoveRelative(Vector3 pos)
	{
		if (!CanScroll ())
			return;
		
		for (int i = 0; i < this.itemMax; ++i)
		{
			// Moves only along y in steps of at most one item height: pos.y 250 with itemHeight
			// 100 moves 100, 100, then 50.
			if (pos.y<this.itemHeight)
			{
				mScroll.MoveRelative(new Vector3(0, pos.y, 0));
				break;
			}
			else
			{
				mScroll.MoveRelative(new Vector3(0, this.itemHeight, 0));
				pos.y -= this.itemHeight;
			}
		}
	}
	
	public Vector3 ScrollViewLocallPosition
	{
		get
		{
			if (this.mScroll == null)
				return Vector3.zero;
			
			return this.mScroll.transform.localPosition;
		}
	}
	public float ScrollBarValue
	{
		get
		{
			if (this.mScrollBar != null)
				return this.mScrollBar.value;
			return 0;
		}
	}

	public bool CanScroll()
	{
		if (mChildren.size==0)
			return false;
		
		Vector3[] corners2 = mPanel.worldCorners;
		// The last entry is the bottom-most cell; when it is already above the panel's bottom
		// edge, scrolling is refused.
		if (mChildren[this.mChildren.size-1].transform.position.y > corners2[0].y)
		{
			return false;
		}
		
		return true;
	}

	void OnMove (UIPanel panel)
	{
		RecycleContent();
	}
	
	void CreateEmptyCell ()
	{
		if (!CacheScrollView()) return;
		
		// Assigns rather than adds, so any other onClipMove handler on this panel is replaced.
		mScroll.GetComponent<UIPanel>().onClipMove = new UIPanel.OnClippingMoved(OnMove);
		
		for (int i = 0; i < mChildren.size; ++i)
			UnityEngine.Object.Destroy(mChildren[i].transform.gameObject);
		mChildren.Clear();
		
		int childCnt = this.itemLines * this.itemsParLine;
		
		// When every item fits in the pool nothing is recycled, so the scroll view clamps and
		// springs at its ends itself; otherwise restriction is off and RecycleContent sets it at
		// each edge.
		if (childCnt> this.itemMax)
		{
			childCnt = this.itemMax;
			
			mScroll.disableDragIfFits = true;
			mScroll.restrictWithinPanel = true;
			mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
		}
		else
		{
			mScroll.restrictWithinPanel = false;
		}

		for (int i = 0; i < childCnt; ++i)
		{
			Child child = new Child();
			child.index = i;
		    
			GameObject cell;
			UIWidget w;
		    // Without a prefab each cell is an empty UIWidget sized itemWidth × itemHeight.
		    if (this.prefab)
		    {
		        cell = UnityEngine.Object.Instantiate(this.prefab) as GameObject;
		    }
			else
			{
				cell = new GameObject("dummy_cell");
				w = cell.AddComponent<UIWidget>();
				w.width = itemWidth;
				w.height = itemHeight;
			}
		 
		    Transform t = cell.transform;
            t.parent = mTrans;
            t.localScale = Vector3.one;
		    
		    child.transform = t;
			
			mChildren.Add(child);

			if(this.eventScrollIn != null)
				this.eventScrollIn(child.index, t);
		}

		ResetChildPositions();

		mScrollRootBack = mPanel.transform.localPosition;
		mScroll.ResetPosition();
		mScrollRootOrg = mPanel.transform.localPosition;
		mScrollRootBack = mScrollRootOrg;
		mScrollRootOrgOffset = Vector3.zero;

		if (this.mScrollBar != null)
		{
			if (mHorizontal)
			{
				
				// Integer division rounds the line count up: 22 items at 3 per line give 24 / 3 =
				// 8 lines, and the bar is hidden when 8 lines fit the panel.
				if (( this.itemMax + this.itemsParLine -1) / this.itemsParLine * this.itemWidth < this.mPanel.width)
				{
					this.mScrollBar.alpha = 0;
				}
				else
				{
					this.mScrollBar.alpha = 1;
				}
			}
			else
			{
				if (( this.itemMax + this.itemsParLine -1) / this.itemsParLine * this.itemHeight < this.mPanel.height)
				{
					this.mScrollBar.alpha = 0;
				}
				else
				{
					this.mScrollBar.alpha = 1;
				}
			}
		}
	}
	
	
	
	bool CacheScrollView ()
	{
		mTrans = transform;
		
		try
		{
			// The panel is searched from this object upward and must carry the UIScrollView; any
			// movement other than purely horizontal or vertical returns false.
			mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
			mScroll = mPanel.GetComponent<UIScrollView>();
			if (mScroll == null) return false;
			
			if (mScroll.movement == UIScrollView.Movement.Horizontal)
			{
				mHorizontal = true;
			}
			else if (mScroll.movement == UIScrollView.Movement.Vertical)
			{
				mHorizontal = false;
			}
			else 
			{
				return false;
			}
		}
		catch (Exception ex)
		{

            // An exception, such as no parent panel being found, is recorded with the names known
            // so far; the method then still returns true.
            if (this.transform != null)
                Fabric.Crashlytics.Crashlytics.SetKeyValue("transform.name", this.transform.name);
            if (this.mTrans != null)
                Fabric.Crashlytics.Crashlytics.SetKeyValue("mTrans.name", this.mTrans.name);
            if (this.mPanel != null)
                Fabric.Crashlytics.Crashlytics.SetKeyValue("mPanel.name", this.mPanel.name);
            if (this.mScroll != null)
                Fabric.Crashlytics.Crashlytics.SetKeyValue("mScroll.movement", this.mScroll.movement.ToString());

            Fabric.Crashlytics.Crashlytics.Log(ex.Message);
            Fabric.Crashlytics.Crashlytics.SetUserIdentifier(PlayerPrefs.GetString("account_id"));
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(new Exception("TrackException"));
            Fabric.Crashlytics.Crashlytics.RecordCustomException("track exception", "UIDynamicContent.CacheScrollView", st);
        }

		return true;
	}
	
	void ResetChildPositions ()
	{
		for (int i = 0; i < mChildren.size; ++i)
		{
			Transform t = mChildren[i].transform;
			// Vertical lists fill rows left to right, then downward; horizontal lists fill columns
			// downward, then rightward. With itemsParLine 3 and 100-unit items, cell 5 sits at
			// (200, -100) vertically and (100, -200) horizontally.
			t.localPosition = mHorizontal ? new Vector3(i / this.itemsParLine * this.itemWidth, -(i % this.itemsParLine) * this.itemHeight, 0) : new Vector3((i % this.itemsParLine) * this.itemWidth, -(i / this.itemsParLine) * this.itemHeight, 0);
		}
	}
	
	// 최대 index를 가진 child 찾기
	int Max(BetterList<Child> nums)
    {
		// An empty pool yields int.MinValue here and int.MaxValue from Min.
		int max = int.MinValue;
        foreach(Child child in nums)
		{
			if (max < child.index)
			{
				max = child.index;
			}
		}
		return max;
	}

    int Min(BetterList<Child> nums)
    {
        int min = int.MaxValue;
        foreach(Child child in nums)
        {
			if (min > child.index)
			{
				min = child.index;
			}
		}
        return min;
    }

	void Update()
	{
		// Auto-scrolls a quarter item height per frame (integer division, 25 for height 100) until
		// the target cell rises above the panel's vertical centre; a user drag cancels it.
		if (this.initLine != 0)
		{
			if (mScroll.isDragging )
			{
				initLine = 0;
				return;
			}
			
			mScroll.MoveRelative(new Vector3(0, this.itemHeight / 4, 0));
			foreach(Child child in mChildren)
			{
				if (child.index == this.initLine)
				{
					Vector3[] corners = mPanel.worldCorners;
					
					Vector3 cc = Vector3.Lerp(corners[0], corners[2], 0.5f);
					if (child.transform.position.y > cc.y)
					{
						initLine = 0;
					}
				}
			}
		}
	}

	void RecycleContent ()
	{
		// With the whole list inside the pool there is nothing to recycle; only the scroll bar is
		// updated, sized by the pool's own lines.
		int childCnt = this.itemLines * this.itemsParLine;
		
		if (childCnt> this.itemMax)
		{
			if (this.mHorizontal)
			{
				if (this.mScrollBar != null)
				{
					UIScrollBar sc = this.mScrollBar as UIScrollBar;
	
					float scale = base.transform.localScale.x;
	
					// Displacement from the baseline over the scrollable length (content minus
					// panel); x is negated because moving left scrolls forward.
					sc.value = -(this.mPanel.transform.localPosition - this.mScrollRootOrg + this.mScrollRootOrgOffset).x / (this.itemWidth * scale * (this.mChildren.size + this.itemsParLine - 1) / this.itemsParLine - this.mPanel.width);
					sc.barSize = this.mPanel.width / (this.itemWidth * scale * (this.mChildren.size + this.itemsParLine - 1) / this.itemsParLine);
					
				}
			}
			else
			{
				if (this.mScrollBar != null)
				{
					UIScrollBar sc = this.mScrollBar as UIScrollBar;

					float scale = base.transform.localScale.y;

					sc.value = (this.mPanel.transform.localPosition - this.mScrollRootOrg + this.mScrollRootOrgOffset).y / (this.itemHeight * scale * (this.mChildren.size + this.itemsParLine - 1) / this.itemsParLine - this.mPanel.height);
					sc.barSize = this.mPanel.height / (this.itemHeight * scale * (this.mChildren.size + this.itemsParLine - 1) / this.itemsParLine);
					
				}
			}
			return;
		}
		
		
		float limit;
		if (this.mHorizontal)
		{
			// Half the pool's extent on the scroll axis: 21 cells at 3 per line make 7 lines, so
			// 350 for 100-unit items. A cell farther than this from the view centre moves 2 ×
			// limit, the whole pool length, to the other end.
			limit = this.itemWidth * ((mChildren.size + this.itemsParLine -1)/ this.itemsParLine) * 0.5f;
		}
		else
		{
			limit = this.itemHeight * ((mChildren.size + this.itemsParLine -1)/ this.itemsParLine) * 0.5f;
		}
        
		// Corners go into this object's local space so they compare directly with cell local
		// positions.
		Vector3[] corners = this.mPanel.worldCorners;

		for (int i = 0; i < 4; ++i)
		{
			Vector3 v = corners[i];
			v = mTrans.InverseTransformPoint(v);
			corners[i] = v;
		}
		
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

		Vector3 localPos = this.mPanel.transform.localPosition;
		int maxIndex = 0;
		int minIndex = 0;
		bool bRecycled = false;
		
		
		if (this.mHorizontal)
		{
			// The panel moved left since the last call, so cells beyond the span's left side are
			// reused past the highest index.
			if (localPos.x - mScrollRootBack.x < 0)
			{
				
				for (int i = 0; i < this.mChildren.size; ++i)
				{
					// The highest index is refreshed only at the start of each column, so one
					// column maps past the same maximum: with max 20 and 3 per column, indices 0,
					// 1, 2 become 21, 22, 23.
					if (i% this.itemsParLine == 0)
					{
   						maxIndex = Max(mChildren);
					}
					
					Transform t = mChildren[i].transform;
	
					float relative = t.localPosition.x - center.x;

					int nidx = mChildren[i].index;
					if (relative < -limit)
					{
						int tempIndex = maxIndex +1 + nidx % this.itemsParLine;
						if ( tempIndex < itemMax)
						{
							if (this.eventScrollOut != null && nidx>=0 && nidx<itemMax)
								this.eventScrollOut(nidx, t);
							
							nidx = tempIndex;
							
							Vector3 lp = t.localPosition;
							lp.x += limit * 2;
							lp.y = -(nidx % this.itemsParLine) * itemHeight;
							t.localPosition = lp;
							if(this.eventScrollIn != null)
								this.eventScrollIn(nidx, t);
							
							mChildren[i].index = nidx;
							
							bRecycled = true;
							
							mScroll.restrictWithinPanel = false;
							mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
						}
						else
						{
							// Past the last item, cells still inside the final partial column take
							// its index but are placed above the panel without eventScrollIn; with
							// 22 items at 3 per column, 22 and 23 are parked and higher indices
							// stay put.
							if (tempIndex <  ((itemMax + this.itemsParLine -1)/ this.itemsParLine) * this.itemsParLine)
							{
								mChildren[i].index = tempIndex;
								Vector3 lp = t.localPosition;
								lp.x += limit * 2;
								lp.y = ( this.mPanel.height +  this.itemHeight);
								t.localPosition = lp;
							}

							bRecycled = true;
							mScroll.restrictWithinPanel = true;
							mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
						}
					}
				}
			}
			else
			{
				
				// Reverse pass from the last cell, so each column shares one minimum: with min 21
				// and 3 per column, index 41 becomes 21 - 3 + 2 = 20.
				for (int i = mChildren.size-1; i>=0; --i)
				{
					if ( i% this.itemsParLine == this.itemsParLine-1)
					{
						minIndex = Min(mChildren);
					}
					
					Transform t = mChildren[i].transform;
	
					float relative = t.localPosition.x - center.x;

					int nidx = mChildren[i].index;
					if (relative>limit)
					{
						int tempIndex = minIndex - this.itemsParLine + (nidx) % this.itemsParLine;
						// Below zero the start is reached, so the view is clamped and springs back
						// instead.
						if (tempIndex > -1)
						{
							if (this.eventScrollOut != null && nidx>=0 && nidx<itemMax)
								this.eventScrollOut(nidx, t);
							
							nidx = tempIndex;
							
							Vector3 lp = t.localPosition;
							lp.x -= limit * 2;
							lp.y = -(nidx % this.itemsParLine) * itemHeight;
							t.localPosition = lp;
							if(this.eventScrollIn != null)
								this.eventScrollIn(nidx, t);
							
							mChildren[i].index = nidx;
							
							bRecycled = true;
							
							mScroll.restrictWithinPanel = false;
							mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
						}
						else
						{
							mScroll.restrictWithinPanel = true;
							mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
						}
					}
				}
			}
			
			if (bRecycled)
			{
				// Re-sorting restores the position order that the Max and Min refresh points and
				// the reverse pass rely on.
				SortChildrenHorizontal();
				
				if(this.useAdjustCell)
				{
					// With one item per line, cell i belongs at x = i × itemWidth; any difference
					// found on the cell at itemLines-1 becomes the scroll bar offset.
					Vector3 pos1 = this.mChildren[this.itemLines-1].transform.localPosition;
					
					float width1 = pos1.x - this.itemWidth*this.mChildren[this.itemLines-1].index;
					
					if (width1 != 0)
					{
						this.mScrollRootOrgOffset.x = width1;
					}
				}
				
			}
			if (this.mScrollBar != null)
			{
				UIScrollBar sc = this.mScrollBar as UIScrollBar;
				
				float scale = base.transform.localScale.x;

				// Uses the full item count in float maths: itemWidth 100, scale 1 and 30 items at
				// 3 per line give 100 × 32 / 3 ≈ 1066.7, minus the panel width.
				sc.value = -(this.mPanel.transform.localPosition - this.mScrollRootOrg + this.mScrollRootOrgOffset).x / (this.itemWidth * scale * (this.itemMax + this.itemsParLine - 1) / this.itemsParLine - this.mPanel.width);
				sc.barSize = this.mPanel.width / (this.itemWidth * scale * (this.itemMax + this.itemsParLine - 1) / this.itemsParLine);
				
			}
		}
		else
		{
			
			// The panel moved up since the last call, so cells above the span are reused below the
			// highest index.
			if (localPos.y - mScrollRootBack.y > 0)
			{
				
				for (int i = 0; i < this.mChildren.size; ++i)
				{
					if (i%this.itemsParLine == 0)
					{
   						maxIndex = Max(mChildren);
					}
					Transform t = mChildren[i].transform;
	
					float relative = t.localPosition.y - center.y;

					int nidx = mChildren[i].index;
					if (relative>limit)
					{
						int tempIndex = maxIndex +1 + (nidx) % this.itemsParLine;
						if ( tempIndex < itemMax)
						{
							if (this.eventScrollOut != null && nidx>=0 && nidx<itemMax)
								this.eventScrollOut(nidx, t);
							
							nidx = tempIndex;
							
							Vector3 lp = t.localPosition;
							lp.y -= limit * 2;
							lp.x = nidx % this.itemsParLine * this.itemWidth;
							t.localPosition = lp;
							
							if(this.eventScrollIn != null)
								this.eventScrollIn(nidx, t);
							
							mChildren[i].index = nidx;
							
							bRecycled = true;
							
							mScroll.restrictWithinPanel = false;
							mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
						}
						else
						{
							// Parked cells of the final partial row go to the right of the panel,
							// without eventScrollIn.
							if (tempIndex <  ((itemMax + this.itemsParLine -1)/this.itemsParLine) * this.itemsParLine)
							{
								mChildren[i].index = tempIndex;
								Vector3 lp = t.localPosition;
								lp.y -= limit * 2;
								lp.x = (this.mPanel.width +  this.itemWidth);
								t.localPosition = lp;
							}

							bRecycled = true;
							mScroll.restrictWithinPanel = true;
							mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
						}
					}
				}
			}
			else
			{
				// Reverse pass from the bottom: cells below the span take indices before the
				// lowest one, one row at a time.
				for (int i = mChildren.size-1; i>=0; --i)
				{
					if (i% this.itemsParLine == itemsParLine-1)
					{
						minIndex = Min(mChildren);
					}
					
					Transform t = mChildren[i].transform;
	
					float relative = t.localPosition.y - center.y;

					int nidx = mChildren[i].index;
					if (relative < -limit)
					{
						int tempIndex = minIndex - this.itemsParLine + (nidx) % this.itemsParLine;
						if (tempIndex > -1)
						{
							if (this.eventScrollOut != null && nidx>=0 && nidx<itemMax)
								this.eventScrollOut(nidx, t);
							
							nidx = tempIndex;
							
							Vector3 lp = t.localPosition;
							lp.y += limit * 2;
							lp.x = nidx % this.itemsParLine * this.itemWidth;
							t.localPosition = lp;
							if(this.eventScrollIn != null)
								this.eventScrollIn(nidx, t);
							
							mChildren[i].index = nidx;
							
							bRecycled = true;
							
							mScroll.restrictWithinPanel = false;
							mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
						}
						else
						{
							mScroll.restrictWithinPanel = true;
							mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
						}
					}
				}
			}
			
			if (bRecycled)
			{
				SortChildrenVirtical();
				
				if(this.useAdjustCell)
				{
					Vector3 pos1 = this.mChildren[this.itemLines-1].transform.localPosition;
					
					// Same check on y, where cell i belongs at -i × itemHeight.
					float width1 = pos1.y + this.itemHeight*this.mChildren[this.itemLines-1].index;
					
					if (width1 != 0)
					{
						this.mScrollRootOrgOffset.y = width1;
					}
				}
			}
			
			if (this.mScrollBar != null)
			{
				UIScrollBar sc = this.mScrollBar as UIScrollBar;
				
				float scale = base.transform.localScale.y;

				sc.value = (this.mPanel.transform.localPosition - this.mScrollRootOrg + this.mScrollRootOrgOffset).y / (this.itemHeight * scale * (this.itemMax + this.itemsParLine - 1) / this.itemsParLine - this.mPanel.height);
				sc.barSize = this.mPanel.height / (this.itemHeight * scale * (this.itemMax + this.itemsParLine - 1) / this.itemsParLine);
				
			}
		}

		mScrollRootBack = localPos;
	}

    static BetterList<Child>.CompareFunc btl = (Child a, Child b) =>
    {
		float ret = a.transform.localPosition.x - b.transform.localPosition.x;
			
		if (ret < 0.0f)
		{
			return -1;
		}
		else if (ret > 0.0f)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	};

	void SortChildrenHorizontal ()
	{
		
		mChildren.Sort(btl);
	}

    /// <summary>
    /// Orders by descending local y, so the top row comes first.
    /// </summary>
    static BetterList<Child>.CompareFunc btm = (Child a, Child b) =>
    {
		float ret = a.transform.localPosition.y - b.transform.localPosition.y;
			
		if (ret < 0.0f)
		{
			return 1;
		}
		else if (ret > 0.0f)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	};

	void SortChildrenVirtical ()
	{
		mChildren.Sort(btm);
	}

	void SetScrollBarResizeEvent()
	{
		// Passes the scroll view and bar on only when a ScrollBarAutoResizer is on the scroll
		// view.
		ScrollBarAutoResizer comp = (this.mScroll.GetComponent(typeof(ScrollBarAutoResizer)) as ScrollBarAutoResizer);
		if (comp)
		{
			comp.SetResizeEvent(this.mScroll, this.mScrollBar);
		}
	}

	void OnDisable()
	{
		// The scroll bar's active state follows this component's enabled state.
		if(this.mScrollBar != null)
			this.mScrollBar.gameObject.SetActive(false);
	}

	void OnEnable()
	{
		if(this.mScrollBar != null)
			this.mScrollBar.gameObject.SetActive(true);
	}
}
