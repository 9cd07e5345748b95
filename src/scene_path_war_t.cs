/// <summary>
/// Three public int fields, each zero until set, with no methods.
/// </summary>
public class scene_path_war_t
{
    public int scenes;
    public int item;
    public int scene_type;
}
