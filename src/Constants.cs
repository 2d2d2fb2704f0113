/*
 * Holds the bounds for the random free-gift coin amount in GiftBaseOnTime.
 */
using UnityEngine;

public class Constants
{
		public const int MIN_GIFT_NUM = 10;
		public const int MAX_GIFT_NUM = 30;
}
