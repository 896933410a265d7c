public delegate void Callback();
public delegate void CallbackBool(bool param);
public delegate void CallbackButton(Instruments instrument);
