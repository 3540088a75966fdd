/// <summary>
/// When collected, this plays its sound effect, adds two coins to the shared CoinManager, then
/// destroys its own GameObject.
/// </summary>
public class CoinObject : MAPlaySE {
	public void GetCoin () {
		this.PlaySE();
		for (int i = 0; i < 2; i++) {
			SingletonMonoBehaviour<CoinManager>.Instance.AddCoin();
		}
		Destroy(gameObject);
	}
}
