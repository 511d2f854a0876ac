/*
 * Top screen of the compose section: a character portrait with a rotating speech line, a
 * background and three buttons that hand the sequencer a training, evolve or job-change sequence.
 * Awake queues the background file through AssetBundleManager, and OnBeginScene later loads it
 * into m_bg, stores the sequencer, plays the enter animation and binds the buttons and character.
 * The button handlers use m_sequencer, so they only work after OnBeginScene has run.
 */
using UnityEngine;
using Compose;

public class ComposeTop : MonoBehaviour, IComposeComponent
{
	[SerializeField] public UIEventListener m_training_button;
	[SerializeField] private UIEventListener m_initiation_button;
	[SerializeField] public UIEventListener m_jobchange_button;
	[SerializeField] private UILabel m_chara_serif;
	[SerializeField] private GameObject m_chara_serif_root;
	[SerializeField] private UITexture m_chara_texture;
	[SerializeField] private UITexture m_bg;

	private IComposeSequenceManager m_sequencer;

	private readonly string[] COMPOSE_TOP_ANIMATION = { "ComposeTopEnter", "ComposeTopExit" };
	
	private const string BG_NAME = "bg_42.png";
	
	private readonly string[] CHARACTER_SERIF_KEY = { "COMPOSE_TOP_SERIF_0", "COMPOSE_TOP_SERIF_1" };

	/// <summary>
	/// Static, so the speech line keeps rotating across instances and scene entries instead of
	/// restarting at the first key.
	/// </summary>
	private static int s_index_serif = 0;

	void Awake()
	{
		string path = "Assets/Download/Textures/Drama/Bg/" + BG_NAME;
		AssetBundleManager.LoadFile(path, false);
	}
	
	#region IComposeComponent members
	
	public void OnBeginScene(IComposeSequenceManager sequencer)
	{
		m_bg.mainTexture = ResourceLoader.Load("Assets/Download/Textures/Drama/Bg/" + BG_NAME) as Texture2D;
		
		m_sequencer = sequencer;
		PlayAnim(true);
		SetEvent();
		SetCharacter();
	}

	#endregion
	
	private void SetEvent()
	{
		m_training_button.onClick = OnClickTraining;
		m_initiation_button.onClick = OnClickInitiation;
		m_jobchange_button.onClick = OnClickJobChange;
	}

	private void SetCharacter()
	{
		// キャラクターイメージ
		var texture_path = HeroUtil.GetTexturePath(10100020, CharacterData.CHARA_TEX_SIZE.L_SIZE);
		m_chara_texture.mainTexture = ResourceLoader.Load(texture_path) as Texture2D;

		// During the training or job-change in-game tutorial the speech bubble is hidden, but its
		// text is still set below and the index still advances.
		if (TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.SIM_Training)) {
			m_chara_serif_root.SetActive(false);
		}

		if (TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.SIM_JobChange)) {
			m_chara_serif_root.SetActive(false);
		}

		var key = CHARACTER_SERIF_KEY[s_index_serif];
		
		m_chara_serif.text = Localization.Get(key);

		// Advances and wraps: with two keys the index goes 0, 1, 0, so successive entries
		// alternate lines.
		s_index_serif += 1;

		if (s_index_serif == CHARACTER_SERIF_KEY.Length) {
			s_index_serif = 0;
		}
	}
	
	/// <summary>
	/// 育成のイベントリスナー.
	/// </summary>
	private void OnClickTraining(GameObject go)
	{
		SeManager.PlaySelect();
		m_sequencer.ChangeSeq(ComposeSeqence.TRAINING);
	}

	/// <summary>
	/// 進化のイベントリスナー.
	/// </summary>
	private void OnClickInitiation(GameObject go)
	{
		SeManager.PlaySelect();
		m_sequencer.ChangeSeq(ComposeSeqence.EVOLVE);
	}

	/// <summary>
	/// 転職のイベントリスナー.
	/// </summary>
	private void OnClickJobChange(GameObject go)
	{
		SeManager.PlaySelect();
		m_sequencer.ChangeSeq(ComposeSeqence.JOBCHANGE);
	}
	
	/// <summary>
	/// アニメーション再生.
	/// </summary>
	/// <param name="is_enter">true : 画面インアニメ再生, false : 画面アウトアニメ再生 </param>
	public void PlayAnim(bool is_enter)
	{
		string anim_name = string.Empty;
		
		if (is_enter)
		{
			anim_name = COMPOSE_TOP_ANIMATION[0];
			
			// The portrait is hidden for the whole tutorial and shown again on each enter outside
			// it.
			if (TutorialManager.IsTutorial) {
				m_chara_texture.gameObject.SetActive(false);
			} else {
				m_chara_texture.gameObject.SetActive(true);
			}
		}
		else
		{
			anim_name = COMPOSE_TOP_ANIMATION[1];
		}
		
		GetComponent<Animation>().Play(anim_name);
	}
}
