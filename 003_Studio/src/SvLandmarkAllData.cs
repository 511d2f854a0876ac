/// <summary>
/// Holds the state of one landmark as public fields with no logic, so any value the code never sets
/// stays at 0.
/// </summary>
public class SvLandmarkAllData{
	public long user_landmark_id;    // ランドマーク固有ID
	public int is_building;           // ランドマーク建造中かどうか
	public int level;                 // ランドマークのレベル
	public int landmark_id;          // ランドマーク種類ID
	public long last_build_start_time;  // 最終ランドマーク建造開始時刻(unixtime)
	public long last_build_end_time;    // 最終ランドマーク建造終了時刻(unixtime)
	public int type;                  // ランドマークの種類
}
