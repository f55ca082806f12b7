// A pad-navigated button's look, sent as SetControlState: the values of EZ GUI's NORMAL and OVER.
public enum NavControlState { Normal, Selected }
