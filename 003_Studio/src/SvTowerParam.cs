//q0-2
public class SvTravelPointNextReward{
    /// <summary>
    /// The next reward is a category, id and count triple, like the fields of SvLuckyWheelData.
    /// </summary>
    public int item_category;
    public int item_id;
    public int item_num;
    public int remain_point;
}

public class SvTagProgress{
    public float progress;           // 進行度
    public int phase;                // フェーズ
    public int is_phase_changed;     // フェーズが切り替わったら１
    public string change_drama_name; // 切り替わり時のドラマ名
}
