/// <summary>
/// The texts and layout of one message dialog: a row of the dialog table (read by DIALOG_KIND) or
/// built in code. Texts are keys when the dialog localizes them.
/// </summary>
public class UIDialogData
{
	public int id;
	public string title;
	public string context;
	public DialogBase.Type dialog_type;
	public string btn_txt_accept;
	public string btn_txt_deny;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Left;

	public UIDialogData()
	{
	}

	public UIDialogData(string title, string context, DialogBase.Type dialog_type, string btn_txt_accept, string btn_txt_deny = null)
		: this(0, title, context, dialog_type, btn_txt_accept, btn_txt_deny)
	{
	}

	public UIDialogData(int id, string title, string context, DialogBase.Type dialog_type, string btn_txt_accept, string btn_txt_deny)
	{
		this.id = id;
		this.title = title;
		this.context = context;
		this.dialog_type = dialog_type;
		this.btn_txt_accept = btn_txt_accept;
		this.btn_txt_deny = btn_txt_deny;
	}
}
