public class Roots {
	public LoadingRoot LoadingRoot;
	public MenuRoot MenuRoot;
	public ActionRoot ActionRoot;
}
