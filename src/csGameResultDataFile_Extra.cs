/*
 * Generates labelled sample deals: each attempt draws six random cards, scores them through the
 * dealer's IMSI methods and keeps the deal as a CSV line if it is new and its result still has
 * quota left. The player quota fills first, then banker, then tie; once all three counts reach
 * their maximums the lines are written, numbered from 1, to data.csv under
 * Application.persistentDataPath. The dealer is looked up at Start on a GameObject named Dealer,
 * so that object and its csDealer_IMSI component must exist.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class csGameResultDataFile_Extra : MonoBehaviour {

    csDealer_IMSI m_csDealer   = null;

    private ArrayList   m_ArrCard6_Info = new ArrayList();
    private ArrayList   m_ArrTotalData  = new ArrayList();


    // Use this for initialization
    void Start ()
    {
        m_csDealer = GameObject.Find( "Dealer" ).transform.GetComponent<csDealer_IMSI>();

        StartCoroutine( Co_DataExtraction() );
    }
	
    // Update is called once per frame
    void Update ()
    {
    }

    IEnumerator Co_DataExtraction()
    {
        m_ArrTotalData.Clear();

        int     nPWinCnt    = 0;
        int     nBWinCnt    = 0;
        int     nTWinCnt    = 0;

        // The three quotas sum to 10000 lines, and the loop ends only when each count equals its
        // maximum.
        int     nPWinMax    = 4462;
        int     nBWinMax    = 4586;
        int     nTWinMax    = 952;

        while( true )
        {
            // ResetGame clears the dealer's card list and hidden-card state before every attempt.
            m_csDealer.ResetGame();

            m_ArrCard6_Info.Clear();

            // The six cards are drawn independently here, with no duplicate check as in
            // Card_Shuffle.
            for( int i = 0; i < 6; ++i )
            {
                csCard.st_Card_Info card_info = new csCard.st_Card_Info( Random.Range( 1, 14 ), (csFlagDef.en_CARD_SHAPE) Random.Range( 1, 5 ) );

                m_ArrCard6_Info.Add( card_info );
            }

            string StrResult = CalcCardResult();

            // A deal whose result is not the one being filled is dropped; continue skips the yield
            // at the loop end, so rejected deals repeat within the same frame.
            if( nPWinCnt < nPWinMax ) {
                if( StrResult.ToLower() != "p" ) continue;
            }
            else if( nBWinCnt < nBWinMax ) {
                if( StrResult.ToLower() != "b" ) continue;
            }
            else if( nTWinCnt < nTWinMax ) {
                if( StrResult.ToLower() != "t" ) continue;
            }
            

            string data = string.Empty;
            for( int i = 0; i < m_ArrCard6_Info.Count; ++i ) {
                // Each card is written as shape value, dash, number, such as 2-7, and the result
                // letter is appended after the sixth card.
                data += ((int)((csCard.st_Card_Info)m_ArrCard6_Info[i]).m_enKind).ToString() + "-" + ((csCard.st_Card_Info)m_ArrCard6_Info[i]).m_nNum.ToString();
                if( i < m_ArrCard6_Info.Count - 1 )
                data += ",";
            }
            data += "," + StrResult;


            // An identical string already stored is not counted again, so every line in the file
            // is distinct.
            if( !m_ArrTotalData.Contains( data )) {
                if( StrResult.ToLower() == "p" ) ++nPWinCnt;
                if( StrResult.ToLower() == "b" ) ++nBWinCnt;
                if( StrResult.ToLower() == "t" ) ++nTWinCnt;

                m_ArrTotalData.Add( data );
            }


            if( nPWinCnt == nPWinMax && nBWinCnt == nBWinMax && nTWinCnt == nTWinMax )
                break;

            // One frame is yielded per deal that passed the quota filter.
            yield return 0;
        }

        StartCoroutine( SaveDataFile() );
    }

    IEnumerator SaveDataFile()
    {
        string _FileLocation    = Application.persistentDataPath;
        string _FileName        = "data.csv";
        FileInfo theSourceFile  = new FileInfo( _FileLocation + "/" + _FileName );
        StreamWriter _writer    = null;
        // An existing file is deleted and recreated, so each run replaces the previous data.
        if( !theSourceFile.Exists )
        {
            _writer = theSourceFile.CreateText();
        }
        else
        {
            theSourceFile.Delete();
            _writer = theSourceFile.CreateText();
        }

        for( int i = 1; i <= m_ArrTotalData.Count; ++i )
        {
            // Lines are numbered from 1 and a frame is yielded after each, so writing 10000 lines
            // spans 10000 frames.
            _writer.WriteLine( i + "," + m_ArrTotalData[i-1].ToString() );
            yield return null;
        }

        _writer.Close();
        _writer = null;
    }

    string CalcCardResult()
    {
        // Loads the six cards into the dealer, then scores both hands for one and then two cards,
        // which stores the two-card totals the rules below read.
        m_csDealer.IMSI_Card_Shuffle( m_ArrCard6_Info );

        for( int i = 1; i <= 2; ++i )
        {
            m_csDealer.IMSI_CalcScorePlayer( i ); m_csDealer.IMSI_CalcScoreBanker( i );
        }

        if( m_csDealer.IsHaveHiddenCard ) {
            if( m_csDealer.HiddenName == "player" )
                m_csDealer.IMSI_CalcScorePlayer( m_csDealer.HiddenCardOrder );
            else if( m_csDealer.HiddenName == "banker" )
                m_csDealer.IMSI_CalcScoreBanker( m_csDealer.HiddenCardOrder );
        }

        // Third cards are considered only without a natural; the player decides first, and the
        // banker rule then reads the player's two-card total and third card.
        if( !m_csDealer.CheckNaturalNum() )
        {
            if( m_csDealer.IsGetThirdCard_Player() )  m_csDealer.IMSI_CalcScorePlayer( 3 );

            if( m_csDealer.IsGetThirdCard_Banker() )  m_csDealer.IMSI_CalcScoreBanker( 3 );
        }

        string retVal = string.Empty;
        csFlagDef.en_BAT_CHOICE Result =  m_csDealer.GameResult();
        // The letters are uppercase, and the caller compares them lowercased.
        switch( Result )
        {
            case csFlagDef.en_BAT_CHOICE.PLAYER :
                retVal = "P";
                break;

            case csFlagDef.en_BAT_CHOICE.BANKER :
                retVal = "B";
                break;

            case csFlagDef.en_BAT_CHOICE.TIE :
                retVal = "T";
                break;
        }

        return retVal;
    }
}
