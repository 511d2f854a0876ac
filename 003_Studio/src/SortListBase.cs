using UnityEngine;

/// <summary>
/// Base for grid sorters: Sort installs the subclass's CompareFunc as the grid's custom sort and
/// requests a reposition.
/// </summary>
public abstract class SortListBase
{
	public int[] COLOR_TYPE_ORDER = new int[6] { 6, 5, 4, 2, 1, 3 };

	public UIGrid m_grid;

	public SortListBase(UIGrid grid)
	{
		m_grid = grid;
	}

	protected abstract int CompareFunc(Transform a, Transform b);

	public virtual void Sort(int condition)
	{
		m_grid.onCustomSort = CompareFunc;
		m_grid.repositionNow = true;
	}
}
