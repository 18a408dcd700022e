// Stand-in for Easy Touch Controls: the joystick's visibility and the axes where the player holds it.
public class ETCJoystick : UnityEngine.Component
{
    public bool visible = true;
}

public static class ETCInput
{
    static float s_horizontal;
    static float s_vertical;

    public static float GetAxis(string axisName)
    {
        return axisName == "Horizontal" ? s_horizontal : axisName == "Vertical" ? s_vertical : 0;
    }

    // 宿主: 玩家按住摇杆的位置, 0, 0 为松开
    public static void Hold(float horizontal, float vertical)
    {
        s_horizontal = horizontal;
        s_vertical = vertical;
    }
}
