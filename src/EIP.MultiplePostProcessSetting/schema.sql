-- The approval flow settings of the modules, and the users who may approve.
CREATE TABLE "Right" (
    "UserNo" varchar(20) PRIMARY KEY,
    "UserName" varchar(50) NOT NULL
);

CREATE TABLE "PostFlowSet" (
    "ModuleID" varchar(30) PRIMARY KEY,
    "PostFlowModeID" integer NOT NULL DEFAULT 0,
    "Remark" text
);

CREATE TABLE "PostFlowUser" (
    "ModuleID" varchar(30) NOT NULL,
    "OrderIndex" integer NOT NULL,
    "UserNo" varchar(20) NOT NULL REFERENCES "Right",
    PRIMARY KEY ("ModuleID", "UserNo")
);
