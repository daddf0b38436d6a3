public static partial class Scenes {
	static void Cena1() {}
	static void Cena7() {}
}
