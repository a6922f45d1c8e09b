/*
 * Runs the bonus draw as a one-second coroutine: picks one of the five prizes with random.Next(5),
 * credits those coins, refreshes the garage coin label and shows a tip; IsOK stays false
 * throughout.
 */
using System.Collections;
using UnityEngine;

// The garage's bonus draw.
public class Bonus : MonoBehaviour
{
    static readonly int[] prizes = { 100, 200, 500, 1000, 2000 };
    static readonly System.Random random = new System.Random();

    public bool IsOK = true;

    public void StartBonusGame()
    {
        StartCoroutine(Draw());
    }

    IEnumerator Draw()
    {
        IsOK = false;
        yield return new WaitForSeconds(1);
        int prize = prizes[random.Next(prizes.Length)];
        PlayerManager.Instance.AddCoins(prize);
        CarsViewPresenter.Instance.UpdateCoin();
        TipViewPresenter.Instance.UpdateTipMessage("Bonus " + prize + " Coins");
        IsOK = true;
    }
}
