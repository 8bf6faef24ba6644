// Stand-in for the anti-cheat kit's ObscuredBool (outside code): it keeps the bool plainly.
namespace CodeStage.AntiCheat.ObscuredTypes {

public struct ObscuredBool {
	bool value;

	public static implicit operator ObscuredBool(bool value){ return new ObscuredBool { value = value }; }
	public static implicit operator bool(ObscuredBool obscured){ return obscured.value; }
}
}
