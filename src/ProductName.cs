/*
 * Names products with fixed, non-sequential integers, which casting to int returns.
 */
using UnityEngine;

public enum ProductName
{
    planc_coin_1 = 12,
    planc_giftcoin = 22,
    planc_coin2 = 26,
    planc_coin3 = 60,
}
