/*
 * A tappable landmark in the sim view, set up by Load from the user's landmark data and advanced
 * by each Exec call. Exec drives the upgrade timer (progress gauge, building effect and completion
 * request) and the resource-ship icon. Gold and magic ships hide and return through leave and
 * arrive coroutines. The running coroutine and the animation name and time are kept, so OnEnable
 * can resume them after the object is re-enabled. Taps either open the building action button or
 * route by landmark type to scene changes, windows or resource collection. Timer expiry and
 * BuildImmediate both finish through CompleteUpgrade, which raises the local level and hands the
 * level-up to the manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class SimBuilding : SimTapObject
{
	private const int BUILDING_EFFECT_NUM = 112;
	private const int SHIP_MAX_LEVEL = 10;

	private const int RESOURCE_SHIP_GOLD = 1;
	private const int RESOURCE_SHIP_FOOD = 2;

	/// <summary>
	/// Compared against GameDefine.LandmarkType values cast to int; it selects the icon, the tap
	/// routing and the resource behaviour.
	/// </summary>
	public int m_sim_building_type = 0;
	public SimIcon m_sim_icon = null;
	private SimBuildingSetUI m_building_set_ui = null;
	private SimBuildingManager m_manager = null;

	/// <summary>
	/// Seconds left on the current upgrade. Any value above zero marks an upgrade in progress for
	/// ExecLandmarkTime and CancelUpgrade.
	/// </summary>
	public float m_build_time = 0f;
	public long m_last_build_start_time = 0;
	public long m_last_build_end_time = 0;

	private Animation m_tap_animation = null;
	public ParticleManager m_tap_effect = null;

	private int m_landmark_id = 0;
	public long m_landmark_user_id = 0;

	/// <summary>
	/// True while an icon is shown or a ship arrival is running. ExecResourceIcon only starts a new
	/// arrival or icon while this is false, so ResetIcon clearing it allows the next one.
	/// </summary>
	private bool m_is_disp_icon = false;
	/// <summary>
	/// Handle pair from the effect manager; both at -1 means no building effect is running.
	/// </summary>
	private int m_building_effect_index = -1;
	private int m_building_effect_uniq = -1;
	/// <summary>
	/// False while a resource ship is away and hidden. ExecLandmarkTime then only tears down a
	/// running building effect.
	/// </summary>
	private bool m_enable = true;

	/// <summary>
	/// Name and playback time of the animation a coroutine is driving, used by OnEnable to pick the
	/// animation up where it stopped.
	/// </summary>
	private string m_playing_animation = string.Empty;
	private float m_playing_animation_time = 0f;

	/// <summary>
	/// The arrive or leave coroutine still in progress. It is cleared when the coroutine finishes,
	/// so OnEnable resumes only unfinished ones from their last yield.
	/// </summary>
	private IEnumerator m_coroutine = null;

	private ConnectBase m_connector = new ConnectBase();

	void Awake()
	{
		this.gameObject.layer = (int)GameDefine.ObjectLayerType.SimTapEventOnly;
	}

	/// <summary>
	/// Skipped when no SimMain exists.
	/// </summary>
	void OnEnable()
	{
		if ((SimMain.GetSimMain() == null)) {
			return;
		}
		if (!string.IsNullOrEmpty(m_playing_animation))
		{
			GetComponent<Animation>().Play(m_playing_animation);
			GetComponent<Animation>()[m_playing_animation].time = m_playing_animation_time;
		}

		if (null != m_coroutine)
		{
			StartCoroutine(m_coroutine);
		}
	}

	/// <summary>
	/// The first tap binds the building-set UI and sets the tutorial trigger for this landmark
	/// type. A tap while the UI is bound cancels instead. The reference is kept even when
	/// SetActiveButtonObj returns false, so the next tap always takes the cancel branch.
	/// </summary>
	public override void OnTapEvent()
	{
		if (m_building_set_ui == null)
		{
			m_building_set_ui = SimMain.GetSimMain().GetSimUI.m_building_set_ui;
			if (m_building_set_ui.SetActiveButtonObj(this, m_landmark_id, m_landmark_user_id))
			{
				var unlockButton = m_building_set_ui.ActionButton.GetComponentInChildren<UIButtonLock_Tutorial>();
				if (null != unlockButton)
				{
					switch (m_sim_building_type)
					{
					case (int)GameDefine.LandmarkType.Training:
						unlockButton.unlockTrigger = TutorialIngameDef.SIM_Training;
						break;
					case (int)GameDefine.LandmarkType.Transform:
						unlockButton.unlockTrigger = TutorialIngameDef.SIM_JobChange;
						break;
					default:
						unlockButton.unlockTrigger = TutorialIngameDef.None;
						break;
					}
					unlockButton.Apply();

					if (m_building_set_ui.ActionButton.activeInHierarchy)
					{
						// The button is already active, so its enable handling is run again by
						// message so that it applies the trigger that was just set.
						m_building_set_ui.ActionButton.SendMessage("OnEnable");
					}
				}

				SeManager.PlaySelect();
				m_tap_animation.Play();
			}
		}
		else
		{
			SeManager.PlayCancel();
			Cancel();
		}
	}

	/// <summary>
	/// Cancel runs after every case, so an open action button closes whichever icon was tapped,
	/// FriendList included.
	/// </summary>
	public override void OnIconTapEvent()
	{
		switch (m_sim_building_type)
		{
		case (int)GameDefine.LandmarkType.Gashapon:
			SeManager.PlaySelect();
			ChangeScene();
			break;
		case (int)GameDefine.LandmarkType.HeroList:
			SimMain.GetSimMain().GetSimUI.m_hero_list_new.OpenWindow();
			break;
		case (int)GameDefine.LandmarkType.Training:
			SeManager.PlaySelect();
			SimMain.ChangeSceneFromSim(
				"compose",
				SceneManager.Type.Object,
				false, false, false, true, true, true,
				ComposeAssets.GetPaths()
			);
			break;
		case (int)GameDefine.LandmarkType.Transform:
			SimMain.ChangeSceneFromSim(
				"vortex_map",
				SceneManager.Type.Object,
				true, true, true, true, true, true,
				new KeyValuePair<string, object>[0]
			);
			break;
		case (int)GameDefine.LandmarkType.ResourceGold:
			GetGold();
			break;
		case (int)GameDefine.LandmarkType.ResourceMagic:
			GetFood();
			break;
		case (int)GameDefine.LandmarkType.ResourceShipDarkGold:
			OnTapResourceShip(RESOURCE_TYPE.CASINO_COIN);
			break;
		case (int)GameDefine.LandmarkType.ResourceShipPresent:
			OnTapResourceShip(RESOURCE_TYPE.ROYAL_COIN);
			break;
		case (int)GameDefine.LandmarkType.Dockyard:
			SeManager.PlaySelect();
			SimMain.ChangeSceneFromSim(SceneUtil.GetSceneChangeParam(Scene.dockyard));
			break;
		case (int)GameDefine.LandmarkType.FriendList:
			break;
		}

		Cancel();
	}

	/// <summary>
	/// Collection amount comes from SimFunc with a campaign rate (1 when no campaign is valid). The
	/// effect duration is the amount in hours of production, capped at two hours, plus 0.3 s. With
	/// per_hour 100: want 500 is capped to 200, giving 2.3 s; want 50 gives 0.8 s.
	/// </summary>
	private void OnTapResourceShip(RESOURCE_TYPE resource_type)
	{
		bool is_resource_campaign_valid = CampaignUtil.IsCampaignValid(CampaignTypeDef.SIM_RESOURCE_SHIP_RATE);
		SvCampaignData campaign = null;
		int n_rate = 1;
		if (is_resource_campaign_valid)
		{
			campaign = UserDataManager.Campaign.Find(a => a.type == (int)CampaignTypeDef.SIM_RESOURCE_SHIP_RATE);
			n_rate = campaign.param1;
		}

		int want = SimFunc.CorrectUserResource((int)resource_type, n_rate);
		// Keeps the uncapped amount for the floating label; the cap only shortens the effect.
		int value = want;
		// During the MAP_EarnResource tutorial a zero amount still plays the full collect
		// sequence. Only gold and food show a message before returning.
		if((want == 0)&&(!TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.MAP_EarnResource)))
		{
			switch(resource_type)
			{
			case RESOURCE_TYPE.GOLD:
				SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("LANDMARK_ERROR_NO_MORE_COLLECT_GOLD"));
				break;
			case RESOURCE_TYPE.FOOD:
				SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("LANDMARK_ERROR_NO_MORE_COLLECT_FOOD"));
				break;
			default:		break;
			}
			return;
		}

		int per_hour = UserDataManager.Products[(int)resource_type].per_hour;
		if (want > per_hour * 2)
		{
			want = per_hour * 2;
		}

		float time = (float)(want) / (float)(per_hour) + (0.3f);
		if (m_tap_effect != null)
		{
			m_tap_effect.StartWithDuraration(time);
		}

		ResetIcon();

		SingletonBase<UIPlayerParameter>.Instance.PlayResourceEffect((int)resource_type);

		// Casino and royal coin are both labelled as CP.
		RESOURCE_TYPE type = RESOURCE_TYPE.GOLD;
		switch (resource_type)
		{
		case RESOURCE_TYPE.GOLD:
			type = RESOURCE_TYPE.GOLD;
			break;
		case RESOURCE_TYPE.FOOD:
			type = RESOURCE_TYPE.FOOD;
			break;
		case RESOURCE_TYPE.CASINO_COIN:
		case RESOURCE_TYPE.ROYAL_COIN:
			type = RESOURCE_TYPE.CP;
			break;
		default: type = RESOURCE_TYPE.GOLD;
			break;
		}

		CollectResourceValueLabel.Create(type, value, gameObject, Vector3.zero, is_resource_campaign_valid);
	}

	private void ChangeScene()
	{
		// The object is unmanaged from the ground before the scene changes.
		SimGround.UnmanageObject();

		SimMain.ChangeSceneFromSim(
			"gacha",
			SceneManager.Type.Object,
			false, true, false, true, true, true,
			new KeyValuePair<string, object>[0]
		);
	}

	public override void Cancel()
	{
		if (m_building_set_ui != null)
		{
			m_building_set_ui.SetActiveButtonObj(null, 0, 0);
			m_building_set_ui = null;
		}
	}

	public override bool IsSetOK()
	{
		return true;
	}

	/// <summary>
	/// Resets the icon flag, animation, coroutine and effect handles, so nothing from an earlier
	/// Load carries over. SetIcon runs before the build check.
	/// </summary>
	public void Load(int index, int type, int id, long user_id, SimBuildingManager manager)
	{
		Load(TAP_OBJ_TYPE.OBJECT, 0);
		m_enable = true;

		m_landmark_id = id;
		m_landmark_user_id = user_id;
		m_index = index;
		m_manager = (SimBuildingManager)manager;
		m_sim_building_type = type;
		m_is_disp_icon = false;
		m_playing_animation = string.Empty;
		m_coroutine = null;
		if (GetComponent<Animation>())
		{
			GetComponent<Animation>().Stop();
		}

		SetIcon();

		m_building_effect_index = -1;
		m_building_effect_uniq = -1;
		SvLandmarkAllData user_landmark = (SvLandmarkAllData)UserDataManager.Landmarks[m_landmark_user_id];
		// An is_building of 1 marks an upgrade in progress. In the friend view only the building
		// effect is placed, with no timer; otherwise the stored times feed LoadBuildTime.
		if(user_landmark.is_building == 1)
		{
			if(FriendSimMain.GetFriendSimMain != null)
			{
				FriendSimMain.GetFriendSimMain.GetEffectManager.SetEffect(ref m_building_effect_index, ref m_building_effect_uniq, BUILDING_EFFECT_NUM,
				                                                       this.transform.position);
			}
			else
			{
				m_last_build_start_time = user_landmark.last_build_start_time;
				m_last_build_end_time = user_landmark.last_build_end_time;
				
				LoadBuildTime();
			}
		}
	}

	private void SetIcon()
	{
		// The friend scene gets no icons and no resource visibility changes.
		if(SceneManager.CurrentScene.name == "sim_friend")	return;
		
		ClLandmarkData data = DataTableManager.GetData<ClLandmarkData>(m_landmark_id);
		// Used when the landmark table has no row for this id.
		float icon_height = 10f;
		if (data != null) {
			icon_height = data.icon_height;
		}

		switch (m_sim_building_type)
		{
		case (int)GameDefine.LandmarkType.ResourceGold:
			// With resources waiting, the ship is shown idling with its icon. With none, it is
			// hidden and untappable and m_enable is false, so the first ExecResourceIcon that sees
			// resources starts the arrival.
			if (SimFunc.UpdateUserResource((int)RESOURCE_TYPE.GOLD) > 0)
			{
				m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
					SIM_RESOURCE_ICON_TYPE.GOLD, this.gameObject, icon_height);
				GetComponent<Animation>().Play("resourceship_idle");
				m_playing_animation = "resourceship_idle";
				m_is_disp_icon = true;
				m_enable = true;
				GetComponent<Collider>().enabled = true;
				foreach (var renderer in GetComponentsInChildren<MeshRenderer>())
				{
					renderer.enabled = true;
				}
				SimBuildingNameTagManager3D.Instance.SetActive(m_landmark_id, true);
			}
			else
			{
				m_enable = false;
				GetComponent<Collider>().enabled = false;
				foreach (var renderer in GetComponentsInChildren<MeshRenderer>())
				{
					renderer.enabled = false;
				}
				SimBuildingNameTagManager3D.Instance.SetActive(m_landmark_id, false);
			}
			break;
		case (int)GameDefine.LandmarkType.ResourceMagic:
			if (SimFunc.UpdateUserResource((int)RESOURCE_TYPE.FOOD) > 0)
			{
				m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
					SIM_RESOURCE_ICON_TYPE.FOOD, this.gameObject, icon_height);
				GetComponent<Animation>().Play("resourceship_idle");
				m_playing_animation = "resourceship_idle";
				m_is_disp_icon = true;
				m_enable = true;
				GetComponent<Collider>().enabled = true;
				foreach (var renderer in GetComponentsInChildren<MeshRenderer>())
				{
					renderer.enabled = true;
				}
				SimBuildingNameTagManager3D.Instance.SetActive(m_landmark_id, true);
			}
			else
			{
				m_enable = false;
				GetComponent<Collider>().enabled = false;
				foreach (var renderer in GetComponentsInChildren<MeshRenderer>())
				{
					renderer.enabled = false;
				}
				SimBuildingNameTagManager3D.Instance.SetActive(m_landmark_id, false);
			}
			break;
		case (int)GameDefine.LandmarkType.Gashapon:
			m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
				SIM_ICON_TYPE.PUB, this.gameObject, icon_height);
			m_is_disp_icon = true;
			break;
		case (int)GameDefine.LandmarkType.HeroList:
			m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
				SIM_ICON_TYPE.HERO_LIST, this.gameObject, icon_height);
			m_is_disp_icon = true;
			break;
		case (int)GameDefine.LandmarkType.Transform:
		{
			m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
				SIM_ICON_TYPE.VORTEX, this.gameObject, icon_height);

			// The unlock button comes from the new icon, so the trigger is set on each Load.
			var unlockButton = m_sim_icon.gameObject.GetComponentInChildren<UIButtonLock_Tutorial>();
			unlockButton.unlockTrigger = TutorialIngameDef.SIM_JobChange;
			unlockButton.Apply();

			m_is_disp_icon = true;
			break;
		}
		case (int)GameDefine.LandmarkType.Training:
		{
			m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
				SIM_ICON_TYPE.TRAINING, this.gameObject, icon_height);

			var unlockButton = m_sim_icon.gameObject.GetComponentInChildren<UIButtonLock_Tutorial>();
			unlockButton.unlockTrigger = TutorialIngameDef.SIM_Training;
			unlockButton.Apply();

			m_is_disp_icon = true;
			break;
		}
		case (int)GameDefine.LandmarkType.Dockyard:
			m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
				SIM_ICON_TYPE.DOCKYARD, this.gameObject, icon_height);
			m_is_disp_icon = true;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only gold and magic landmarks get a collect particle. The tap animation is always taken from
	/// the parent object.
	/// </summary>
	public void SetTapEffect()
	{
		switch (m_sim_building_type)
		{
		case (int)GameDefine.LandmarkType.ResourceGold:
			m_tap_effect = LoadEffect("eff_collect_coin_homeport");
			break;
		case (int)GameDefine.LandmarkType.ResourceMagic:
			m_tap_effect = LoadEffect("eff_collect_food_homeport");
			break;
		default:
			m_tap_effect = null;
			break;
		}

		m_tap_animation = transform.parent.gameObject.GetComponent<Animation>();
	}

	/// <summary>
	/// Instantiates the prefab as a child with identity local transform, so the effect sits exactly
	/// on the building.
	/// </summary>
	private ParticleManager LoadEffect(string effect_name)
	{
		UnityEngine.Object effect_obj = ResourceLoader.Load("Assets/Download/Prefabs/Effects/" + effect_name + ".prefab");
		GameObject effect = SceneManager.Instantiate(effect_obj) as GameObject;
		Transform trans = effect.transform;
		trans.parent = this.gameObject.transform;
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = Vector3.one;
		ParticleManager effect_manager = effect.GetComponent<ParticleManager>();
		return effect_manager;
	}

	/// <summary>
	/// Called after collection. Gold and magic ships also start leaving, which hides them until
	/// ExecResourceIcon brings them back. Types not listed keep their icon.
	/// </summary>
	public void ResetIcon()
	{
		switch (m_sim_building_type)
		{
		case (int)GameDefine.LandmarkType.Gashapon:
		case (int)GameDefine.LandmarkType.HeroList:
		case (int)GameDefine.LandmarkType.Training:
		case (int)GameDefine.LandmarkType.ResourceShipDarkGold:
		case (int)GameDefine.LandmarkType.ResourceShipPresent:
		case (int)GameDefine.LandmarkType.Dockyard:
			SimMain.GetSimMain().GetIconManager.ResetIcon(this.gameObject);
			m_sim_icon = null;
			m_is_disp_icon = false;
			break;

		case (int)GameDefine.LandmarkType.ResourceGold:
		case (int)GameDefine.LandmarkType.ResourceMagic:
			SimMain.GetSimMain().GetIconManager.ResetIcon(this.gameObject);
			m_sim_icon = null;
			m_is_disp_icon = false;
			
			m_coroutine = ResourceShipLeave();
			StartCoroutine(m_coroutine);
			break;
		}
	}

	public void Init()
	{
	}

	public void Exec()
	{
		// Does nothing while the object is inactive in the hierarchy.
		if (gameObject.activeInHierarchy) {
			if (m_building_set_ui != null)
			{
				m_building_set_ui.ExecButtonObj();
			}
		
			ExecLandmarkTime();
			ExecResourceIcon();
		}
	}

	public void ExecResourceIcon()
	{
		switch (m_sim_building_type)
		{
		case (int)GameDefine.LandmarkType.ResourceGold:
			if (!m_is_disp_icon && SimFunc.UpdateUserResource((int)RESOURCE_TYPE.GOLD) > 0)
			{
				m_is_disp_icon = true;
				// Food arrivals wait an extra 0.5 s after the leave animation.
				m_coroutine = ResourceShipArrive(SIM_RESOURCE_ICON_TYPE.GOLD, 0.0f);
				StartCoroutine(m_coroutine);
			}
			break;
		case (int)GameDefine.LandmarkType.ResourceMagic:
			if (!m_is_disp_icon && SimFunc.UpdateUserResource((int)RESOURCE_TYPE.FOOD) > 0)
			{
				m_is_disp_icon = true;
				m_coroutine = ResourceShipArrive(SIM_RESOURCE_ICON_TYPE.FOOD, 0.5f);
				StartCoroutine(m_coroutine);
			}
			break;
		case (int)GameDefine.LandmarkType.ResourceShipDarkGold:
			if (!m_is_disp_icon && SimFunc.UpdateUserResource((int)RESOURCE_TYPE.CASINO_COIN) > 0)
			{
				// Dark-gold and present ships show their icon at once, with no arrival animation,
				// and are never hidden.
				ClLandmarkData data = DataTableManager.GetData<ClLandmarkData>(m_landmark_id);
				float icon_height = 10f;
				if (data != null) {
					icon_height = data.icon_height;
				}

				m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
					SIM_RESOURCE_ICON_TYPE.GEM, this.gameObject, icon_height);
				m_is_disp_icon = true;
			}
			break;
		case (int)GameDefine.LandmarkType.ResourceShipPresent:
			if (!m_is_disp_icon && SimFunc.UpdateUserResource((int)RESOURCE_TYPE.ROYAL_COIN) > 0)
			{
				ClLandmarkData data = DataTableManager.GetData<ClLandmarkData>(m_landmark_id);
				float icon_height = 10f;
				if (data != null) {
					icon_height = data.icon_height;
				}

				m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
					SIM_RESOURCE_ICON_TYPE.GEM, this.gameObject, icon_height);
				m_is_disp_icon = true;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Waits for a running leave animation to finish, then the delay, then shows the meshes and
	/// plays the arrival. The collider stays off until the idle animation and icon are set, so the
	/// ship can't be tapped mid-arrival.
	/// </summary>
	private IEnumerator ResourceShipArrive(SIM_RESOURCE_ICON_TYPE icon_type, float delay)
	{
		GetComponent<Collider>().enabled = false;
		while (GetComponent<Animation>().IsPlaying("resourceship_move"))
		{
			yield return null;
		}
		yield return new WaitForSeconds(delay);
		
		m_enable = true;
		foreach (var mesh in GetComponentsInChildren<MeshRenderer>())
		{
			mesh.enabled = true;
		}
		
		GetComponent<Animation>().Play("resourceship_arrive");
		m_playing_animation = "resourceship_arrive";
		while (GetComponent<Animation>().isPlaying)
		{
			// Recorded on each frame so OnEnable can seek back to this point.
			m_playing_animation_time = GetComponent<Animation>()[m_playing_animation].time;
			yield return null;
		}
		GetComponent<Collider>().enabled = true;
		GetComponent<Animation>().Play("resourceship_idle");
		m_playing_animation = "resourceship_idle";
		
		ClLandmarkData data = DataTableManager.GetData<ClLandmarkData>(m_landmark_id);
		float icon_height = 10f;
		if (data != null) {
			icon_height = data.icon_height;
		}
		
		m_sim_icon = SimMain.GetSimMain().GetIconManager.SetIcon(
			icon_type, this.gameObject, icon_height);
		SimBuildingNameTagManager3D.Instance.SetActive(m_landmark_id, true);
		m_coroutine = null;
	}
	
	/// <summary>
	/// Hides the name tag and disables tapping first. It plays the move animation to its end, then
	/// hides the meshes and sets m_enable false.
	/// </summary>
	private IEnumerator ResourceShipLeave()
	{
		GetComponent<Collider>().enabled = false;
		
		SimBuildingNameTagManager3D.Instance.SetActive(m_landmark_id, false);
		
		GetComponent<Animation>().Play("resourceship_move");
		m_playing_animation = "resourceship_move";
		while (GetComponent<Animation>().isPlaying)
		{
			m_playing_animation_time = GetComponent<Animation>()[m_playing_animation].time;
			yield return null;
		}
		
		m_playing_animation = string.Empty;
		foreach (var mesh in GetComponentsInChildren<MeshRenderer>())
		{
			mesh.enabled = false;
		}
		m_enable = false;
		m_coroutine = null;
	}

	/// <summary>
	/// Sets m_build_time to the full time of the current level and copies the start and end times
	/// from UserDataManager, so those must already hold the new upgrade's times.
	/// </summary>
	public void StartUpgrade()
	{
		SeManager.PlaySE("SIM_03");

		SvLandmarkData landmark = BaseDataManager.GetBaseData().landmarkList[m_landmark_id];
		SvLandmarkAllData user_landmark = (SvLandmarkAllData)UserDataManager.Landmarks[m_landmark_user_id];
		m_build_time = landmark.level[user_landmark.level].time;
		m_last_build_start_time = user_landmark.last_build_start_time;
		m_last_build_end_time = user_landmark.last_build_end_time;
	}
	// (build_time)、サーバー时间
	private void ExecLandmarkTime()
	{
		// Remaining time is the stored end time minus now. It is recomputed on each call rather
		// than counted down, so a pause doesn't drift the timer.
		TimeSpan span = TimeUtil.GetDateTime(m_last_build_end_time,true) - TimeUtil.Now;
		if(m_enable)
		{
			if(m_build_time > 0)
			{
				// The building effect is created once, on the first call of an upgrade.
				if(m_building_effect_index == -1 && m_building_effect_uniq == -1)
				{
					SimMain.GetSimMain().GetEffectManager.SetEffect(ref m_building_effect_index, ref m_building_effect_uniq, BUILDING_EFFECT_NUM,
					                                                this.transform.position);
				}
				
				if(span.TotalSeconds > 0)
				{
					// Example: end 90 s ahead and a level time of 300 s give a gauge at 90 of 300.
					m_build_time = (float)span.TotalSeconds;
					
					SvLandmarkData m_level = BaseDataManager.GetBaseData().landmarkList[m_landmark_id];
					// If the user landmark is gone, the gauge and effect are left unchanged for
					// this call.
					if(!UserDataManager.Landmarks.ContainsKey(m_landmark_user_id))
					{
						return;
					}
					SvLandmarkAllData user_landmark = (SvLandmarkAllData)UserDataManager.Landmarks[m_landmark_user_id];
					SimMain.GetSimMain().GetSimUI.m_sim_build_product.SetBuildGauge(this.gameObject
						, m_level.level[user_landmark.level].time, m_build_time);

					SimMain.GetSimMain().GetEffectManager.SetPos(BUILDING_EFFECT_NUM, m_building_effect_index, m_building_effect_uniq, this.transform.position);
				}
				else
				{
					// Zeroing m_build_time before the request stops later calls from sending it
					// again. The callback calls CompleteUpgrade whatever the success flag.
					m_build_time = 0;
					SimMain.GetSimMain().GetSimUI.m_sim_build_product.SetBuildGauge(this.gameObject, 0, 0);
					m_connector.Request(GameGetUserLandmarkRequest.Create(m_landmark_user_id), (success, response) =>
					{
						CompleteUpgrade();
					});
				}
			}
		}
		else if(m_building_effect_index != -1 && m_building_effect_uniq != -1)
		{
			// While the ship is away, a running building effect and its gauge are removed.
			SimMain.GetSimMain().GetSimUI.m_sim_build_product.SetBuildGauge(this.gameObject, 0, 0);
			SimMain.GetSimMain().GetEffectManager.EndEffect(BUILDING_EFFECT_NUM, m_building_effect_index, m_building_effect_uniq, 0.2f);
			
			m_building_effect_index = -1;
			m_building_effect_uniq = -1;
		}
	}

	/// <summary>
	/// Used at Load. An upgrade already past its end time is completed straight away through the
	/// landmark request. Otherwise m_build_time is set, and ExecLandmarkTime takes over.
	/// </summary>
	private void LoadBuildTime()
	{
		TimeSpan span = TimeUtil.GetDateTime(m_last_build_end_time,true) - TimeUtil.Now;
		if(span.TotalSeconds > 0)
		{
			m_build_time = (float)span.TotalSeconds;
		}
		else
		{
			m_build_time = 0;
			SvLandmarkAllData user_landmark = (SvLandmarkAllData)UserDataManager.Landmarks[m_landmark_user_id];
			if(user_landmark.is_building == 1)
			{
				m_connector.Request(GameGetUserLandmarkRequest.Create(m_landmark_user_id), (success, response) =>
				{
					CompleteUpgrade();
				});
			}
		}
	}

	/// <summary>
	/// Raises the level and clears is_building in the local user data, then starts the manager's
	/// LevelUp on this object with this building's index. The building effect is replaced by a
	/// one-shot effect and a level-up animation on the parent, and the action button is unbound.
	/// </summary>
	private void CompleteUpgrade()
	{
		GetComponent<Collider>().enabled = false;
		
		SvLandmarkAllData user_landmark = (SvLandmarkAllData)UserDataManager.Landmarks[m_landmark_user_id];
		user_landmark.level++;
		user_landmark.is_building = 0;
		
		StartCoroutine(m_manager.LevelUp(m_index, m_landmark_user_id));
		SeManager.PlaySE("SIM_04");
		SeManager.PlayJingle("ME_03");

		SimMain.GetSimMain().GetEffectManager.EndEffect(BUILDING_EFFECT_NUM, m_building_effect_index, m_building_effect_uniq, 0.2f);
		m_building_effect_index = -1;
		m_building_effect_uniq = -1;

		SimMain.GetSimMain().GetEffectManager.SetEffectOneshot(49, this.transform.position, 0f);

		SimLevelUpAnimation.Create(this.transform.parent.gameObject, Vector3.zero);

		if(m_building_set_ui != null)
		{
			m_building_set_ui.SetActiveButtonObj(null,0 ,0 );
			m_building_set_ui = null;
		}
	}
	
	/// <summary>
	/// Acts only on Yes and only while time remains. It sends the cancel, ends the effect, hides
	/// the gauge and refunds half the level's gold with integer division: 999 returns 499.
	/// </summary>
	public void CancelUpgrade()
	{
		DialogMessage.Open(DIALOG_KIND.UPGRADE_QUIET, null,
		delegate(WindowResponse.Reply rep)
		{
			if (rep == WindowResponse.Reply.Yes)
			{
				if (m_build_time > 0)
				{
					SimMain.GetSimMain().m_sim_com.CancelUserLandmark(m_landmark_user_id);
					
					SvLandmarkData m_level = BaseDataManager.GetBaseData().landmarkList[m_landmark_id];
					SvLandmarkAllData user_landmark = (SvLandmarkAllData)UserDataManager.Landmarks[m_landmark_user_id];
					SvLandmarkLevelData level_data = m_level.level[user_landmark.level];

					SimMain.GetSimMain().GetEffectManager.EndEffect(BUILDING_EFFECT_NUM, m_building_effect_index, m_building_effect_uniq, 0.2f);
					m_building_effect_index = -1;
					m_building_effect_uniq = -1;

					if (level_data != null)
					{
						UserDataManager.Param.gold += level_data.gold / 2;
					}

					m_build_time = 0;
					user_landmark.is_building = 0;
					SimMain.GetSimMain().GetSimUI.m_sim_build_product.SetBuildGauge(this.gameObject, 0, 0);
				}
			}
		});
	}

	public void BuildImmediate()
	{
		// The collection not yet sent goes first: the reply's player data would undo it.
		SimMain.GetSimMain().m_sim_com.CollectResources();
		// Remaining seconds are truncated to int for both the cost and the consume request; 59.9 s
		// counts as 59.
		int cost = ResourceConsumeManager.GetExchangeResult(ExchangeType.TIME, (int)m_build_time);
		ResourceConsumeManager.Consume(ConsumeType.Time, (int)m_build_time,
		                               delegate(bool b){
			if(b)
			{
			}
		},
		true,
		GameImmediateBuildUserLandmarkRequest.Create(m_landmark_user_id, cost),
		CallbackImmediateBuild);
	}
	/// <summary>
	/// On success the timer is zeroed and the gauge hidden before CompleteUpgrade. A failure leaves
	/// the upgrade running.
	/// </summary>
	private void CallbackImmediateBuild(bool success, ServerWebResponse response)
	{
		if (success)
		{
			m_build_time = 0;

			SimMain.GetSimMain().GetSimUI.m_sim_build_product.SetBuildGauge(this.gameObject, 0, 0);
			
			CompleteUpgrade();
		}
	}

	/// <summary>
	/// Space left is the produced value, capped by the room below gold_max. Gold 900 of 1000 with
	/// 300 produced gives 100 and collects at once. At 1000 of 1000 the space is 0, and if a gold
	/// ship below SHIP_MAX_LEVEL exists a dialog opens.
	/// </summary>
	private void GetGold()
	{
		SvProductAllData product_data = UserDataManager.Products[(int)RESOURCE_TYPE.GOLD];
		int length = product_data.value;
		if (UserDataManager.Param.gold + product_data.value > UserDataManager.Param.gold_max)
		{
			length = (UserDataManager.Param.gold_max - UserDataManager.Param.gold);
		}

		SeManager.PlaySE("SIM_01");

		SimShip resource_ship = null;
		var fleet_dm = SimMain.GetSimMain().GetFleetSetManager;
		foreach (SimShip ship in fleet_dm.m_ship_list)
		{
			if ((ship.m_ship_level < SHIP_MAX_LEVEL)&&(ship.m_ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD))
			{
				resource_ship = ship;
				break;
			}
		}

		// Collection also goes ahead at full storage when no ship can be upgraded.
		if ((length > 0) || (resource_ship == null))
		{
			OnTapResourceShip(RESOURCE_TYPE.GOLD);
			return;
		}

		// Yes opens the upgrade window for the first matching ship, and Deny collects anyway. Any
		// other reply does nothing.
		System.Action<WindowResponse.Reply> _callback = (rep) =>
		{
			if(rep == WindowResponse.Reply.Yes)
			{
				OpenShipUpgradeInfoWindow(resource_ship);
			}
			else if(rep == WindowResponse.Reply.Deny)
			{
				OnTapResourceShip(RESOURCE_TYPE.GOLD);
			}
		};
		DialogMessage.Open
		(
			new UIDialogData
			(
				0,
				Localization.Get("DIALOG_GOLD_REACHED_LIMIT_TITLE"),
				Localization.Get("DIALOG_GOLD_REACHED_LIMIT_TEXT"),
				DialogBase.Type.YesNo,
				"Yes",
				"No"
			),
			null, 
			_callback,
			true,
			UIAnchor.Side.Center,
			PANEL_TYPE.UI_DIALOG,
			true
		);
	}

	/// <summary>
	/// Same flow as GetGold for food, with its own sound and dialog text.
	/// </summary>
	private void GetFood()
	{
		SvProductAllData product_data = UserDataManager.Products[(int)RESOURCE_TYPE.FOOD];
		int length = product_data.value;
		if (UserDataManager.Param.food + product_data.value > UserDataManager.Param.food_max)
		{
			length = (UserDataManager.Param.food_max - UserDataManager.Param.food);
		}

		SeManager.PlaySE("SIM_02");

		SimShip resource_ship = null;
		var fleet_dm = SimMain.GetSimMain().GetFleetSetManager;
		foreach (SimShip ship in fleet_dm.m_ship_list)
		{
			if ((ship.m_ship_level < SHIP_MAX_LEVEL)&&(ship.m_ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD))
			{
				resource_ship = ship;
				break;
			}
		}

		if ((length > 0) || (resource_ship == null))
		{
			OnTapResourceShip(RESOURCE_TYPE.FOOD);
			return;
		}

		System.Action<WindowResponse.Reply> _callback = (rep) =>
		{
			if(rep == WindowResponse.Reply.Yes)
			{
				OpenShipUpgradeInfoWindow(resource_ship);
			}
			else if(rep == WindowResponse.Reply.Deny)
			{
				OnTapResourceShip(RESOURCE_TYPE.FOOD);
			}
		};
		DialogMessage.Open
		(
			new UIDialogData
			(
				0,
				Localization.Get("DIALOG_GROG_REACHED_LIMIT_TITLE"),
				Localization.Get("DIALOG_GROG_REACHED_LIMIT_TEXT"),
				DialogBase.Type.YesNo,
				"Yes",
				"No"
			),
			null, 
			_callback,
			true,
			UIAnchor.Side.Center,
			PANEL_TYPE.UI_DIALOG,
			true
		);
	}

	/// <summary>
	/// Only the upgrade callback acts; closing the window does nothing.
	/// </summary>
	private void OpenShipUpgradeInfoWindow(SimShip ship)
	{
		var fleet_manager = SimMain.GetSimMain().GetFleetSetManager;

		System.Action upgrade__callback = () =>
		{
			fleet_manager.StartUpgradeUserShip(ship);
		};
		System.Action close__callback = () =>
		{
		};

		ShipUpgradeInfoWindow.Open(ship.m_user_ship_id, upgrade__callback, close__callback);
	}
}
