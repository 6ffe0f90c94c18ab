
    /*
     * Episode menu records: each EpisodeData holds one episode's id, title, texts, type,
     * objectives and report fields. All of them are strings except the numeric ep_type_value.
     */
    #region 에피소드 메뉴 자료

     /// <summary>
     /// Because EpisodeData is a struct, assigning or passing it copies every property, so changing
     /// a copy leaves the original unchanged.
     /// </summary>
     public struct EpisodeData
     {
         public string ep_id{get;set;}
         public string ep_title{get;set;}
         public string ep_free{get;set;}
         public string ep_headline{get;set;}
         public string ep_type{get;set;}
         public int ep_type_value{get;set;}
         public string ep_summary{get;set;}
         public string ep_objective1{get;set;}
         public string ep_objective2{get;set;}
         public string ep_objective3{get;set;}
         public string ep_activity{get;set;}
         public string ep_objecitve{get;set;}
         public string rpt_content{get;set;}
         public string rpt_voca{get;set;}
         public string rpt_sentence{get;set;}
         public string rpt_song{get;set;}
         public string rpt_phonics{get;set;}
         public string rpt_novoca{get;set;}
         public string rpt_nosentence{get;set;}
     }
     #endregion
