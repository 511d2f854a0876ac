/*
 * Keeps a fixed pool of cells under an NGUI scroll view and recycles them as it scrolls, so a long
 * item list needs only one window's worth of cells. Initialize caches the parent panel and scroll
 * view, builds the pool, places it from lineIndexArray, and hooks the panel's clip-move event to
 * RecycleContent. On each clip move, a cell that drifts more than half a window from the view
 * center jumps to the opposite edge and takes the next or previous item index. Callers fill cells
 * through the scroll-in, scroll-out and refresh callbacks, which receive an item index and a cell
 * transform. The scroll bar follows the panel offset.
 */
using UnityEngine;
using System;

public class UIDynamicContentChat : MonoBehaviour
{
	/// <summary>
	/// One pooled cell: its transform, an optional UICustomLabel found under it, and the item index
	/// it currently shows.
	/// </summary>
	public class Child
	{
		/// <summary>
		/// Can reach itemMax or more for a cell parked past the last item; RefreshItem and
		/// scroll-out skip such indices.
		/// </summary>
		public int index;
		public Transform transform;
		public UILabel label;
	}

	/// <summary>
	/// When unset, each cell is an empty UIWidget sized itemWidth by itemHeight.
	/// </summary>
	public GameObject	prefab;
	public Action<int,Transform> eventScrollIn;
	public Action<int,Transform> eventScrollOut;
	public Action<int,Transform> eventRefresh;
	public int	itemWidth  = 100;		// item width
	public int	itemHeight = 100;		// item height
	/// <summary>
	/// Cells per row when scrolling vertically, and per column when scrolling horizontally.
	/// </summary>
	public int	itemsParLine = 1;		// item par width
	/// <summary>
	/// Rows kept in the pool; the pool holds itemLines × itemsParLine cells unless itemMax is
	/// smaller.
	/// </summary>
	public int	itemLines  = 7;			// lines in one window
	private int itemMax = 100;			// num in total	(not cells)
	private BetterList<Child> mChildren = new BetterList<Child>();
	public UIProgressBar	mScrollBar;
	public bool	useAdjustCell = false;
	Transform	mTrans;
	UIPanel		mPanel;
	UIScrollView mScroll;
	bool		mHorizontal = false;
	/// <summary>
	/// Panel position right after the pool was built; scroll-bar values are measured from here.
	/// </summary>
	Vector3		mScrollRootOrg = Vector3.zero;
	/// <summary>
	/// Correction added to that offset when useAdjustCell finds cells away from their expected
	/// place.
	/// </summary>
	Vector3		mScrollRootOrgOffset = Vector3.zero;
	/// <summary>
	/// Panel position at the last RecycleContent pass, used to tell the scroll direction.
	/// </summary>
	Vector3		mScrollRootBack = Vector3.zero;

	/// <summary>
	/// Total lines of content; sets the scroll bar's range.
	/// </summary>
	int lineMax;
	/// <summary>
	/// Maps an item index to the line slot it is drawn in; needs an entry for every index up to
	/// itemMax − 1.
	/// </summary>
	int[] lineIndexArray;
	/// <summary>
	/// Item index that Update keeps auto-scrolling toward; zero means no auto-scroll.
	/// </summary>
	int initLine;

	/// <summary>
	/// Must run before anything else. It stores counts and callbacks, rebuilds the pool (firing
	/// scroll-in for each new cell), runs one recycle pass to set the scroll bar, and links any
	/// ScrollBarAutoResizer.
	/// </summary>
	public void Initialize(int item_max, 
	                       int line_max, 
	                       int[] line_index_array, 
	                       Action<int, Transform> scroll_in_callback, 
	                       Action<int, Transform> scroll_out_callback = null,
	                       int init_line = 0,
	                       Action<int, Transform> refresh_callback = null)
	{
		itemMax = item_max;
		eventScrollIn = scroll_in_callback;
		eventScrollOut = scroll_out_callback;
		eventRefresh = refresh_callback;
		initLine = init_line;
		lineMax = line_max;
		lineIndexArray = line_index_array;
		CreateEmptyCell();
		RecycleContent();
		SetScrollBarResizeEvent();
		mPanel.Invalidate(true);
	}
	/// <summary>
	/// Rebuilds the pool for a new item count and keeps the existing callbacks and lineIndexArray;
	/// does nothing until Initialize has created cells.
	/// </summary>
	public void Reset(int item_max, int init_line = 0)
	{
		if (mChildren.size == 0) {
			return;
		}
		itemMax = item_max;
		initLine = init_line;
		CreateEmptyCell();
		RecycleContent();
		mPanel.Invalidate(true);
	}
	/// <summary>
	/// Fires the refresh callback again for each cell that shows a real item, then repaints the
	/// panel.
	/// </summary>
	public void RefreshItem()
	{
		for (int i = 0; i < mChildren.size; i++) {
			if (eventRefresh != null) {
				if ((mChildren[i].index >= 0) && (mChildren[i].index < itemMax)) {
					eventRefresh(mChildren[i].index, mChildren[i].transform);
				}
			}
		}
		mPanel.Invalidate(true);
	}
	/// <summary>
	/// Returns the live pool list, kept in screen order after a scroll; changing it changes what
	/// recycling sees.
	/// </summary>
	public BetterList<Child> GetChildren() {
		return mChildren;
	}
	public void ScrollToEndLine()
	{
		ScrollToAnyLine(itemMax - 1);
	}
	/// <summary>
	/// Moves the view from where it is so that line + 1 sits just past the window's last row; does
	/// nothing when all lines fit.
	/// </summary>
	public void ScrollToAnyLine(int line)
	{
		if (lineMax <= itemLines) {
			return;
		}
		// itemMax − 1 means the end: with itemHeight 100, lineMax 30 and itemLines 7, the view
		// moves 2300. Any other line needs lineIndexArray[line + 1] to exist.
		if (line == (itemMax - 1)) {
			mScroll.MoveRelative(new Vector3(0, itemHeight * (lineMax - itemLines), 0));
		} else {
			mScroll.MoveRelative(new Vector3(0, itemHeight * (lineIndexArray[line + 1] - itemLines), 0));
		}
	}
	/// <summary>
	/// Applies the y offset one item height at a time: 250 with itemHeight 100 moves 100, then 100,
	/// then 50. A value under one item height, negatives included, moves in a single step.
	/// </summary>
	public void MoveRelative(Vector3 pos)
	{
		if (CanScroll() == false) {
			return;
		}
		Vector3 new_pos = pos;
		for (int i = 0 ; i < itemMax ; i++) {
			if (new_pos.y < itemHeight) {
				mScroll.MoveRelative(new Vector3(0, new_pos.y, 0));
				break;
			} else {
				mScroll.MoveRelative(new Vector3(0, itemHeight, 0));
				new_pos.y = new_pos.y - itemHeight;
			}
		}
	}
	/// <summary>
	/// Zero until Initialize has cached the scroll view.
	/// </summary>
	public Vector3 ScrollViewLocallPosition
	{
		get {
			if (mScroll == null) {
				return Vector3.zero;
			} else {
				return mScroll.transform.localPosition;
			}
		}
	}
	public float ScrollBarValue
	{
		get {
			if (mScrollBar != null) {
				return mScrollBar.value;
			} else {
				return 0.0f;
			}
		}
	}
	/// <summary>
	/// Content is scrollable only if the last cell in list order reaches down to the panel's bottom
	/// edge or below; an empty pool never scrolls.
	/// </summary>
	public bool CanScroll()
	{
		if (mChildren.size == 0) {
			return false;
		}
		Vector3[] corner = mPanel.worldCorners;
		if (mChildren[mChildren.size - 1].transform.position.y > corner[0].y) {
			return false;
		}
		return true;
	}
	private void OnMove(UIPanel panel)
	{
		RecycleContent();
	}
	/// <summary>
	/// Destroys the old pool, builds a new one, places its cells, and resets the scroll view and
	/// the recorded origins.
	/// </summary>
	void CreateEmptyCell()
	{
		if (CacheScrollView() == false) {
			return;
		}
		mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
		// Remove current
		foreach (Child obj in mChildren)
		{
			Destroy(obj.transform.gameObject);
		}
		mChildren.Clear();
		// Create a new one
		int n = itemLines * itemsParLine;
		// With fewer items than a window holds, for example 3 items for 7 slots, only 3 cells are
		// made and the view is kept from dragging past its content.
		if (n > itemMax) {
			n = itemMax;
			mScroll.disableDragIfFits = true;
			mScroll.restrictWithinPanel = true;
			mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
		} else {
			mScroll.restrictWithinPanel = false;
		}
		// Each new cell takes the item index that matches its pool position and is filled through
		// scroll-in at once.
		for (int i = 0; i < n; i++)
		{
			Child ch = new Child();
			ch.index = i;
			GameObject go;
			if (prefab) {
				go = Instantiate<GameObject>(prefab);
			} else {
				go = new GameObject("dummy_cell");
				UIWidget w = go.AddComponent<UIWidget>();
				w.width  = itemWidth;
				w.height = itemHeight;
			}
			Transform t = go.transform;
			t.parent = mTrans;
			t.localScale = Vector3.one;
			ch.transform = t;
			ch.label = go.GetComponentInChildren<UICustomLabel>();
			mChildren.Add(ch);
			if (eventScrollIn != null) {
				eventScrollIn(ch.index, t);
			}
		}
		ResetChildPositions();
		// Update sroll view panel
		mScrollRootBack = mPanel.transform.localPosition;
		// The origin is read after ResetPosition has moved the panel back to its start.
		mScroll.ResetPosition();
		mScrollRootOrg = mPanel.transform.localPosition;
		mScrollRootBack = mScrollRootOrg;
		mScrollRootOrgOffset = Vector3.zero;
		// scroll bar
		if (mScrollBar != null) {
			if (mHorizontal) { // 左右スクロール
				// Rows are rounded up, so lineMax 10 with three per row gives 4; the bar is hidden
				// when that many rows fit in the panel.
				if (((lineMax + itemsParLine - 1) / itemsParLine) * itemWidth < mPanel.width) {
					mScrollBar.alpha = 0;
				} else {
					mScrollBar.alpha = 1;
				}
			} else { //縦
				if (((lineMax + itemsParLine - 1) / itemsParLine) * itemHeight < mPanel.height) {
					mScrollBar.alpha = 0;
				} else {
					mScrollBar.alpha = 1;
				}
			}
		}
	}
	/// <summary>
	/// Finds the panel above this object and its scroll view; fails when there is no scroll view or
	/// its movement is neither horizontal nor vertical.
	/// </summary>
	bool CacheScrollView()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel.GetComponent<UIScrollView>();
		if (mScroll == null) {
			return false;
		}
		if (mScroll.movement == UIScrollView.Movement.Horizontal) {
			mHorizontal = true;
		} else if (mScroll.movement == UIScrollView.Movement.Vertical) {
			mHorizontal = false;
		} else {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Places each cell by its line slot. Scrolling vertically, slot 5 with two per row and
	/// 100-unit cells lands at x 100, y −200; horizontal scrolling swaps the axes.
	/// </summary>
	void ResetChildPositions()
	{
		for (int i = 0, imax = mChildren.size; i < imax; ++i)
		{
			Transform t = mChildren[i].transform;
			if (mHorizontal) {//左右スクロール
				t.localPosition = new Vector3(
					(lineIndexArray[mChildren[i].index] / itemsParLine) * itemWidth , 
					-(lineIndexArray[mChildren[i].index] % itemsParLine) * itemHeight, 0f);
			} else { //縦
				t.localPosition = new Vector3(
					(lineIndexArray[mChildren[i].index] % itemsParLine) * itemWidth , 
					-(lineIndexArray[mChildren[i].index] / itemsParLine) * itemHeight, 0f);
			}
		}
	}
	/// <summary>
	/// Highest item index among the cells; an empty list gives int.MinValue. Min mirrors this and
	/// gives int.MaxValue.
	/// </summary>
	int Max(BetterList<Child> nums)
	{
		int max = int.MinValue;
		foreach (Child n in nums) {
			if (max < n.index) {
				max = n.index;
			}
		}
		return max;
	}
	int Min(BetterList<Child> nums)
	{
		int min = int.MaxValue;
		foreach (Child n in nums) {
			if (min > n.index) {
				min = n.index;
			}
		}
		return min;
	}
	/// <summary>
	/// While initLine is set, moves the view by a quarter item height each frame (25 for 100) until
	/// that item's cell rises above the panel's center, or until the user starts dragging.
	/// </summary>
	void Update() {
		if (initLine != 0) {
			if (mScroll.isDragging) {
				initLine = 0;
				return;
			}
			mScroll.MoveRelative(new Vector3(0, itemHeight / 4, 0));
			foreach (Child ch in mChildren) {
				if (ch.index == initLine) {
					Vector3[] corner = mPanel.worldCorners;
					Vector3 center = Vector3.Lerp(corner[0], corner[2], 0.5f);
					if (ch.transform.position.y > center.y) {
						initLine = 0;
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs on every clip move: recycles cells that left the window, renumbers them, and updates
	/// the scroll bar.
	/// </summary>
	void RecycleContent()
	{
		// from UIWrapContent
		// UIDynamicContentChat内に表示されているセルがmaxアイテム数以下の場合は、セルのラップアラウンドは行わない
		int n = itemLines * itemsParLine;
		// When the pool has more cells than there are lines, nothing wraps and only the bar is
		// updated.
		if (n > lineMax) {
			if (mHorizontal) {
				if (mScrollBar != null) {
					UIScrollBar scroll_bar = (mScrollBar as UIScrollBar);
					float scale = base.transform.localScale.x;
					scroll_bar.value = -(mPanel.transform.localPosition - mScrollRootOrg + mScrollRootOrgOffset).x / 
						((itemWidth * scale) * (lineMax + itemsParLine - 1) / itemsParLine - mPanel.width);
					scroll_bar.barSize = mPanel.width / (itemWidth * scale * (lineMax + itemsParLine - 1) / itemsParLine);
				}
			} else {
				if (mScrollBar != null) {
					UIScrollBar scroll_bar = (mScrollBar as UIScrollBar);
					float scale = base.transform.localScale.y;
					// The value is the offset over the scrollable length, and the size is the
					// panel over the content. With itemHeight 100, scale 1, 20 lines, a 500 panel
					// and a 750 move, this gives 750 / 1500 = 0.5 and a size of 0.25.
					scroll_bar.value = (mPanel.transform.localPosition - mScrollRootOrg + mScrollRootOrgOffset).y / 
						((itemHeight * scale) * (lineMax + itemsParLine - 1) / itemsParLine - mPanel.height);
					scroll_bar.barSize = mPanel.height / (itemHeight * scale * (lineMax + itemsParLine - 1) / itemsParLine);
				}
			}
			return;
		}
		// 表示範囲の中心点を求める
		float local_center;
		// 表示範囲の半分 * 行数
		if (mHorizontal) {
			// Half the window span along the scroll axis, with rows rounded up: itemHeight 100,
			// itemLines 7 and one per row give 350.
			local_center = itemWidth * ((itemLines + itemsParLine - 1) / itemsParLine) * 0.5f;
		} else { 
			local_center = itemHeight * ((itemLines + itemsParLine - 1) / itemsParLine) * 0.5f;
		}
		// Calculate the scrolled offset in local coordinates
		Vector3[] corner = mPanel.worldCorners;
		// Corners are converted into this transform's local space so the view center compares
		// directly with cell local positions.
		for (int i = 0; i < 4; ++i)
		{
			Vector3 v = corner[i];
			v = mTrans.InverseTransformPoint(v);
			corner[i] = v;
		}
		Vector3 center = Vector3.Lerp(corner[0], corner[2], 0.5f);
		Vector3 localCenter = mPanel.transform.localPosition;
		int tmpMax = 0;
		int tmpMin = 0;
		bool move = false;
		if (mHorizontal) { // 左右スクロール
			// If left of the center point
			if ((localCenter.x - mScrollRootBack.x) < 0f)
			{
				// Panel moved left: cells more than half a window left of center jump right by a
				// full window span and take later indices, as in the vertical branch.
				for (int i = 0; i < mChildren.size; i++)
				{
					if ((i % itemsParLine) == 0) {
						tmpMax = Max(mChildren);
					}
					Transform t = mChildren[i].transform;
					float dist = t.localPosition.x - center.x; // センター線に対するアイテムの位置
					int num = mChildren[i].index;
					if (dist < -local_center) {
						// Wrap content
						int index = tmpMax + 1 + (num % itemsParLine);
						if (index < itemMax)
						{
							// Out
							if (eventScrollOut != null) {
								if ((num >= 0) && (num < itemMax)) {
									eventScrollOut(num, t);
								}
							}
							// In
							num = index;
							Vector3 v = t.localPosition;
							v.x += local_center * 2;
							v.y = -((lineIndexArray[num]) % itemsParLine) * itemHeight;
							t.localPosition = v;
							if (eventScrollIn != null) {
								eventScrollIn(num, t);
							}
							mChildren[i].index = num;
							move = true;
							// disable dirvation
							mScroll.restrictWithinPanel = false;
							mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
						} else {
							// to limit cell edge
							if (index < ((itemMax  + itemsParLine - 1) / itemsParLine) * itemsParLine) {
								mChildren[i].index = index;
								Vector3 v = t.localPosition;
								v.x += local_center * 2;
								v.y = mPanel.height + itemHeight;
								t.localPosition = v;
							}
							move = true;
							// enable drivation
							mScroll.restrictWithinPanel = true;
							mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
						}
					}
				}
			}
			// If right of the center point
			else
			{
				// Panel moved right: cells beyond the right half-window jump left and take earlier
				// indices.
				for (int i = mChildren.size - 1; i >= 0; --i)
				{
					if ((i % itemsParLine) == (itemsParLine - 1)) {
						tmpMin = Min(mChildren);
					}
					Transform t = mChildren[i].transform;
					float dist = t.localPosition.x - center.x; // センター線に対するアイテムの位置
					int num = mChildren[i].index;
					if (dist > local_center) {
						// Wrap content
						int index = tmpMin - itemsParLine + (num % itemsParLine);
						if (index >= 0) {
							// Out
							if (eventScrollOut != null) {
								if ((num >= 0) && (num < itemMax)) {
									eventScrollOut(num, t);
								}
							}
							// In
							num = index;
							Vector3 v = t.localPosition;
							v.x -= local_center * 2;
							v.y = -((lineIndexArray[num]) % itemsParLine) * itemHeight;
							t.localPosition = v;
							if (eventScrollIn != null) {
								eventScrollIn(num, t);
							}
							mChildren[i].index = num;
							move = true;
							// disable dirvation
							mScroll.restrictWithinPanel = false;
							mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
						} else {
							// enable drivation
							mScroll.restrictWithinPanel = true;
							mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
						}
					}
				}
			}
			if (move) {
				SortChildrenHorizontal();
				if (useAdjustCell == true) {
					Vector3 myPos = mChildren[itemLines - 1].transform.localPosition;
					float residual = (myPos.x - (itemWidth * lineIndexArray[mChildren[itemLines - 1].index]));
					if (residual != 0) {
						mScrollRootOrgOffset.x = residual;
					}
				}
			}
			if (mScrollBar != null) {
				UIScrollBar scroll_bar = (mScrollBar as UIScrollBar);
				float scale = base.transform.localScale.x;
				scroll_bar.value = -(mPanel.transform.localPosition - mScrollRootOrg + mScrollRootOrgOffset).x / 
					((itemWidth * scale) * (lineMax + itemsParLine - 1) / itemsParLine - mPanel.width);
				scroll_bar.barSize = mPanel.width / (itemWidth * scale * (lineMax + itemsParLine - 1) / itemsParLine);
			}
		} else { // 縦スクロール
			// If down of the center point
			if ((localCenter.y - mScrollRootBack.y) > 0f)
			{
				// Panel y above its last recorded value means the content moved up, so cells
				// leaving over the top are reused for later items.
				for (int i = 0; i < mChildren.size; i++)
				{
					// The highest index is read again at the first cell of each row, so one row
					// wraps to consecutive indices: with three per row and a maximum of 8, indices
					// 0, 1 and 2 become 9, 10 and 11.
					if ((i % itemsParLine) == 0) {
						tmpMax = Max(mChildren);
					}
					Transform t = mChildren[i].transform;
					float dist = t.localPosition.y - center.y; // センター線に対するアイテムの位置
					int num = mChildren[i].index;
					// With local_center 350, a cell 351 units above the view center has left the
					// top.
					if (dist > local_center) {
						// Wrap content
						int index = tmpMax + 1 + (num % itemsParLine);
						// Only existing items are filled: the old item gets scroll-out before the
						// cell moves, and the new index goes to scroll-in.
						if (index < itemMax)
						{
							// Out
							if (eventScrollOut != null) {
								if ((num >= 0) && (num < itemMax)) {
									eventScrollOut(num, t);
								}
							}
							// In
							num = index;
							Vector3 v = t.localPosition;
							v.y = -(lineIndexArray[num] / itemsParLine) * itemHeight;
							v.x = (num % itemsParLine) * itemWidth;
							t.localPosition = v;
							if (eventScrollIn != null) {
								eventScrollIn(num, t);
							}
							mChildren[i].index = num;
							move = true;
							// disable dirvation
							mScroll.restrictWithinPanel = false;
							mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
						} else {
							// to limit cell edge
							if(index < ((itemMax  + itemsParLine - 1) / itemsParLine) * itemsParLine) {
								mChildren[i].index = index;
								Vector3 v = t.localPosition;
								v.y = -(lineIndexArray[num] / itemsParLine) * itemHeight;
								v.x = mPanel.width + itemWidth;
								t.localPosition = v;
							}
							move = true;
							// enable drivation
							mScroll.restrictWithinPanel = true;
							// At either end of the content, spring-back is restored so a drag past
							// the first or last item returns.
							mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
						}
					}
				}
			}
			// If up of the center point
			else
			{
				// Panel moved down: cells leaving below the window are reused for earlier items.
				for (int i = mChildren.size - 1; i >= 0; --i)
				{
					if ((i % itemsParLine) == (itemsParLine - 1)) {
						tmpMin = Min(mChildren);
					}
					Transform t = mChildren[i].transform;
					float dist = t.localPosition.y - center.y; // センター線に対するアイテムの位置
					int num = mChildren[i].index;
					if (dist < -local_center) {
						// Wrap content
						int index = tmpMin - itemsParLine + (num % itemsParLine);
						// Backward renumbering takes the row before the lowest index: with a
						// lowest index of 9 and three per row, a cell at 14 becomes 9 − 3 + 2 = 8.
						// A result below 0 moves nothing.
						if (index >= 0) {
							// Out
							if (eventScrollOut != null) {
								if ((num >= 0) && (num < itemMax)) {
									eventScrollOut(num, t);
								}
							}
							// In
							num = index;
							Vector3 v = t.localPosition;
							v.y = -(lineIndexArray[num] / itemsParLine) * itemHeight;
							v.x = (num % itemsParLine) * itemWidth;
							t.localPosition = v;
							if (eventScrollIn != null) {
								eventScrollIn(num, t);
							}
							mChildren[i].index = num;
							move = true;
							// disable dirvation
							mScroll.restrictWithinPanel = false;
							mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
						} else {
							// enable drivation
							mScroll.restrictWithinPanel = true;
							mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
						}
					}
				}
			}
			if (move) {
				// Sorting keeps list order equal to screen order, which CanScroll and the
				// adjustment below rely on.
				SortChildrenVirtical();
				if (useAdjustCell == true) {
					// The cell at list position itemLines − 1 is compared with where
					// lineIndexArray places it, and any gap becomes the scroll-bar offset; the
					// pool needs at least itemLines cells.
					Vector3 myPos = mChildren[itemLines - 1].transform.localPosition;
					float residual = (myPos.y + (itemHeight * lineIndexArray[mChildren[itemLines - 1].index]));
					if (residual != 0) {
						mScrollRootOrgOffset.y = residual;
					}
				}
			}
			if (mScrollBar != null) {
				UIScrollBar scroll_bar = (mScrollBar as UIScrollBar);
				float scale = base.transform.localScale.y;
				scroll_bar.value = (mPanel.transform.localPosition - mScrollRootOrg + mScrollRootOrgOffset).y / 
					((itemHeight * scale) * (lineMax + itemsParLine - 1) / itemsParLine - mPanel.height);
				scroll_bar.barSize = mPanel.height / (itemHeight * scale * (lineMax + itemsParLine - 1) / itemsParLine);
			}
		}
		// Stored so the next pass can tell the scroll direction from the change in panel position.
		mScrollRootBack = localCenter;
	}
	void SortChildrenVirtical()
	{
		// Orders cells top to bottom, with the higher local y first.
		this.mChildren.Sort(delegate (UIDynamicContentChat.Child a, UIDynamicContentChat.Child b) {
			float result = a.transform.localPosition.y - b.transform.localPosition.y;
			if (result < 0){ return 1; }
			else if (result > 0){ return -1; }
			return 0;
		});
	}
	void SortChildrenHorizontal()
	{
		// Orders cells left to right by local x.
		this.mChildren.Sort(delegate (UIDynamicContentChat.Child a, UIDynamicContentChat.Child b) {
			float result = a.transform.localPosition.x - b.transform.localPosition.x;
			if (result < 0){ return -1; }
			else if (result > 0){ return 1; }
			return 0;
		});
	}
	/// <summary>
	/// Lets a ScrollBarAutoResizer on the scroll view, if present, track this view and its bar.
	/// </summary>
	private void SetScrollBarResizeEvent()
	{
		ScrollBarAutoResizer scroll_bar_resizer = mScroll.GetComponent<ScrollBarAutoResizer>();
		if (scroll_bar_resizer) {
			scroll_bar_resizer.SetResizeEvent(mScroll, mScrollBar);
		}
	}
	/// <summary>
	/// The scroll bar is hidden and shown together with this component.
	/// </summary>
	void OnDisable()
	{
		if (mScrollBar != null) {
			mScrollBar.gameObject.SetActive(false);
		}
	}
	void OnEnable()
	{
		if (mScrollBar != null) {
			mScrollBar.gameObject.SetActive(true);
		}
	}
}
