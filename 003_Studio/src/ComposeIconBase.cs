/// <summary>
/// One entry of a compose list: the data stays while the list hands its icon (icon) to
/// whichever entry scrolls into view, so the selection is kept here and put on the icon.
/// </summary>
public abstract class ComposeIconBase
{
	private int m_selected_num = 0;

	/// <summary>
	/// The list icon that shows the entry now; null while it is out of view.
	/// </summary>
	public IconBase icon;

	/// <summary>
	/// The selection number shown on the icon; 0 when not selected.
	/// </summary>
	public int SelectedNum
	{
		get { return m_selected_num; }
		set
		{
			m_selected_num = value;
			ApplySelection();
		}
	}

	protected abstract void ApplySelection();
}
