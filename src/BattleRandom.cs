/// <summary>
/// Produces a repeatable pseudo-random sequence from an integer seed. ran advances a multiplicative
/// congruential state and passes it through a 32-entry shuffle table to give a float in (0, 1).
/// Range and Next scale one draw each, and GetRandArray draws once per value it picks. The table is
/// filled on the first draw after seeding, and RanCount counts every draw, so two instances with
/// the same seed stay in step as long as they make the same calls.
/// </summary>
public class BattleRandom
{
    private const int IA = 16807;
    private const int IM = 2147483647;
    private const double AM = 1.0 / IM;
    private const int IQ = 127773;
    private const int IR = 2836;
    private const int NTAB = 32;
    private const int NDIV = 1 + ((IM - 1) / NTAB);
    private const double EPS = 1.2e-7;
    private const double RNMX = (1.0 - EPS);

    private int _sd;
    private int _iy;
    private int[] _iv;
    private int _ranCount;

    #region procedure

    public BattleRandom()
    {
        _sd = 0;
        _iy = 0;
        _iv = new int[NTAB];
        _ranCount = 0;
    }

    public BattleRandom(int seed)
    {
        _sd = seed;
        _iy = 0;
        _iv = new int[NTAB];
        _ranCount = 0;
        this.srand(seed);
    }

    public int RanCount
    {
        get
        {
            return _ranCount;
        }
    }

    public void srand(int seed)
    {
        // A seed s gives a state of -s-1, which is never positive for s of zero or more, so the
        // next ran rebuilds the table. Seeds 0 and -1 and the default constructor all reach state
        // 1 and give the same sequence.
        _sd = -seed - 1;
    }

    public float ran()
    {
        this._ranCount++;

        int j;
        int k;

        if (_sd <= 0 || 0 == _iy)
        {
            if (-_sd < 1)
            {
                _sd = 1;
            }
            else
            {
                _sd = -_sd;
            }

            for (j = NTAB + 7; j >= 0; --j)
            {
                k = _sd / IQ;
                // Computes IA * _sd mod IM without int overflow. Because IA * IQ + IR equals IM,
                // splitting _sd by IQ keeps both products in range, and adding IM brings a
                // negative result back up.
                _sd = IA * (_sd - k * IQ) - IR * k;
                if (_sd < 0)
                {
                    _sd += IM;
                }
                if (j < NTAB)
                {
                    _iv[j] = _sd;
                }
            }
            _iy = _iv[0];
        }
        k = _sd / IQ;
        _sd = IA * (_sd - k * IQ) - IR * k;
        if (_sd < 0)
        {
            _sd += IM;
        }
        // NDIV is 67108864, so any state below IM gives an index from 0 to 31. The previous output
        // picks which table entry is returned, and the new state takes its place.
        j = _iy / NDIV;
        _iy = _iv[j];
        _iv[j] = _sd; 
        double temp = AM * _iy;

        // The result stays strictly below 1, so for example Next(10) gives 0 to 9 and never 10.
        if (temp > RNMX)
        {
            return  0.9999999f;
        }
        else
        {
            return (float)temp;
        }
    }

    #endregion

    #region function

    public int Range(int min, int max)
    {
        float t = ran();
        // The cast truncates toward zero: Range(3, 8) scales a draw to between 3 and 8, which
        // gives 3 to 7.
        int iRet = (int)(t * (max - min) + min);
        return iRet;
    }

    public int Next(int max)
    {
        float t = ran();
        int iRet = (int)(t * max);
        return iRet;
    }

    public int Next(int min, int max)
    {
        float t = ran();
        int iRet = (int)(t * (max - min) + min);
        return iRet;
    }

    public int[] GetRandArray(int min, int max, int count)
    {
        int swap = 0;
        if (max < min)
        {
            swap = min;
            min = max;
            max = swap;
        }
        int diff = max - min;
        if (diff < 1)
        {
            return new int[0];
        }
        if (count > diff)
        {
            count = diff;
        }
        int[] vals = new int[diff];
        for (int i = 0; i < diff; ++i)
        {
            vals[i] = min + i;
        }
        for (int i = 0; i < count; ++i)
        {
            // Partial shuffle that picks only from the untouched tail. Each step draws once even
            // when it swaps nothing, and GetRandArray(10, 15, 3) returns three distinct values
            // from 10 to 14.
            int idx = this.Next(i, diff);
            if (idx == i)
            {
                continue;
            }
            swap = vals[i];
            vals[i] = vals[idx];
            vals[idx] = swap;
        }
        int[] arr = new int[count];
        System.Array.Copy(vals, arr, count);
        return arr;
    }

    #endregion
}
