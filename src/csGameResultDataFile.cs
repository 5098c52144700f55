/*
 * Parses comma-separated result records into structs that hold an index, six cards and a bet
 * outcome. Each struct goes into a static table keyed by its index, and GetData reads it back from
 * there.
 */
using System.Collections;

public class csGameResultDataFile
{
    /// <summary>
    /// A value type, so each copy has its own index and result. AddCard does not use nNum; it
    /// appends cards in call order and creates the list on first use, so CARDS is null until a card
    /// is added.
    /// </summary>
    public struct st_RData
    {
        int m_nIDX;
        public int IDX
        {
            get { return m_nIDX; }
            set { m_nIDX = value; }
        }

        csFlagDef.en_BAT_CHOICE m_enResult;
        public csFlagDef.en_BAT_CHOICE RESULT
        {
            get { return m_enResult; }
            set { m_enResult = value; }
        }

        ArrayList m_ArrCards;
        public ArrayList CARDS
        {
            get { return m_ArrCards; }
        }

        public void AddCard(int nNum, csCard.st_Card_Info info)
        {
            if (m_ArrCards == null)
                m_ArrCards = new ArrayList(6);

            m_ArrCards.Add(info);                
        }
    }

    const int CARD_MAX = 6;
    static Hashtable m_htData = new Hashtable();

    public static void AddData(string StrData)
    {
        string[] strRdata = StrData.Split(',');

        // A record needs exactly eight fields: the index, six cards written as shape and number
        // joined by '-', and a result code, e.g. an index, then fields like 1-3 (shape 1, number
        // 3), then B. A record with any other field count is dropped without error.
        if (strRdata.Length != 8)
            return;

        st_RData tempData = new st_RData();

        tempData.IDX = int.Parse(strRdata[0]);

        for(int i=1; i<CARD_MAX + 1; ++i)
        {
            string[] strRCard = strRdata[i].Split('-');

            // The part before '-' is cast to the card shape enum and the part after it is parsed
            // as the card number; a non-numeric part makes int.Parse throw.
            csFlagDef.en_CARD_SHAPE enCardShape = (csFlagDef.en_CARD_SHAPE)int.Parse(strRCard[0]);
            int card_num = int.Parse(strRCard[1]);

            tempData.AddCard(i - 1, new csCard.st_Card_Info(card_num, enCardShape));
        }

        tempData.RESULT = csFlagDef.GetBatChoice_String(strRdata[7]);

        // Hashtable.Add throws if the same index is added a second time.
        m_htData.Add(tempData.IDX, tempData);
    }

    public static st_RData GetData(int nIDX)
    {
        // An index that was never added looks up null, and unboxing null to the struct throws, so
        // callers need an index that AddData has already stored.
        return (st_RData)m_htData[nIDX];
    }

}
