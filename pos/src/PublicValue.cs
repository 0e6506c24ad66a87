/*
 * Process-wide string slots that forms share through static fields. None has an initializer, so
 * each reads null until some code assigns it, and a later assignment replaces the value for every
 * reader. They are plain fields with no checks, and amounts such as SalesAmount are stored as
 * text.
 */
namespace pos
{
   public class PublicValue
    {

        public static string  QjConfig;
        public static string ywPosParm;



        public static string ProductCode;

        public static  string pos_tmp_data;
        public static string pos_jz_data;
        public static string lspos_print_set;
        public static string sale_comm;
        public static string ls_cx_ref;
        public static string QueryResult;

        public static string ProductCodes;
        public static string SalesAmount   ;  //零售金额  
        public static string PaymentAmount   ;
        public static string  PromotionPlan ; //促销方案 
        public static string CounterCode    ;  //柜台 
        public static string MemberCard    ; //会员号
        public static string MemberCoupons    ;
        public static string Fee    ;  //费用 
        public static string VoucherNumber  ;   //退货凭证号
        public static string jds_discountAmount;
        public static string quan_Amount;  
        public static string quan_ret_Amount;
        public static string OnlinePayment;
        public static string Timestamp;
        public static string MemberNumber;       //退货会员号



    }
}
