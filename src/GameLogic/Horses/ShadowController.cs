namespace HorseHotel.GameLogic.Horses
{
	using elbeRo.General;

	/// <summary>
	/// Blob shadow below a horse. It sits on a child of the horse model, so it follows the horse;
	/// the horse agent hides it while it is moved.
	/// </summary>
	public class ShadowController : CachedMonoBehaviour
	{
	}
}
