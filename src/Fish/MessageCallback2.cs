namespace Fish
{
    // 参数为“不再提示”勾选框的状态
    public delegate void MessageCallback2(bool isOn);
}
