/// <summary>
/// Stores the score only as a Crypto-encrypted string, and an empty value reads as 0. IncreaseScore
/// adds ten points per factor unit and returns the new total.
/// </summary>
public class ScoreManager 
{
    private string _score = string.Empty;
    public int score 
    {
        get 
        { 
            if (_score != string.Empty)
            {
                return int.Parse(Crypto.Decrypt(_score)); 
            }
            return 0;
        }
        set 
        {
            _score = Crypto.Encrypt(value.ToString());
        }
    }
    
    public int IncreaseScore(int p_factor)
    {
        return score += p_factor * 10;
	}
}
