/*
 * Token kinds numbered by position from IDENTIFIER 0 to UNKNOWN 43, so an unset TokenType is
 * IDENTIFIER, and adding a member renumbers all later ones.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    public enum TokenType
    {
        IDENTIFIER, LITERAL, SEMICOLON, INCLUDE, INCLUDE_PRE, ASSIGNMENT, READ,
        PRINT, IF, ELSE, WHILE, PAUSE, POOL_MSG, POOL_ERASE_MSG, DIR_MSG, 
        FILE_MSG, RECORD_MSG, RECORD_DATA_MSG, RESET_MSG, BAUD_MSG, STRING,
        DATE, DAY, MONTH, YEAR, DOT, COMMA, CHAR, DBL_QUOTE, LEFT_BRACE, 
        RIGHT_BRACE, PLUS, MINUS, TIMES, EQUAL, NOT_EQUAL, LESS, LESS_EQUAL,
        GREATER, GREATER_EQUAL, LEFT_PAREN, RIGHT_PAREN, END_FILE, UNKNOWN
    }
}
