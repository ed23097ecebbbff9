/// <summary>
/// One value for each kind of move a hero can make.
/// </summary>
public enum HeroMovemenent {
	Shift,
	Jump,
	FaceJump,
	BigJump,
	Roll
}
