// オプション設定
public class SvOptionData{
}
